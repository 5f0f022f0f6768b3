/*
 * Holds one lazily created, shared holder for the active Revit application, UI document and
 * database document. Callers run Init with the UIApplication before reading the document
 * properties. Dispose clears all three references and drops the shared instance, so the next
 * Instance read builds an empty holder that needs Init again.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.SheetGen.Data;
public class DocumentAccessProvider : IDisposable
{
    private static DocumentAccessProvider? _instance;
    private Document? _currentDocument;
    private UIDocument? _currentUIDocument;
    private UIApplication? _application;

    private DocumentAccessProvider()
    {
    }

    internal static DocumentAccessProvider Instance
    {
        get
        {
            _instance ??= new DocumentAccessProvider();
            return _instance;
        }
    }

    public Document? CurrentDocument
    {
        get => _currentDocument;
        set => _currentDocument = value;
    }

    public UIDocument? CurrentUIDocument
    {
        get => _currentUIDocument;
        set => _currentUIDocument = value;
    }

    public UIApplication? Application
    {
        get => _application;
        set => _application = value;
    }

    public void Init(UIApplication application)
    {
        Application = application;
        CurrentUIDocument = application.ActiveUIDocument;
        // Stays null when no document is open, because a null ActiveUIDocument is passed on by the
        // null-conditional.
        CurrentDocument = CurrentUIDocument?.Document;
    }

    public void Dispose()
    {
        Application = null;
        CurrentDocument = null;
        CurrentUIDocument = null;
        _instance = null;
    }
}
