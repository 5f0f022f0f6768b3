/*
 * Keeps static plug-in state: the current UI document, from which the active document and
 * family-document flag are read, a replaceable logger, and a fixed list of categories.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Logs;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support;

internal static class PluginContext2
{
    private static UIDocument _currentUIDocument;
    private static Logger _loggerInstance = new Logger("AlneNexOne", "OneParameter");
    
    internal static Autodesk.Revit.DB.Document ActiveDocument
    {
        get
        {
            // This getter and IsFamilyDocument both dereference CurrentUIDocument, so it must be
            // assigned before either is read.
            return CurrentUIDocument.Document;
        }
    }
    internal static UIDocument CurrentUIDocument
    {
        get => _currentUIDocument;
        set => _currentUIDocument = value;
    }

    internal static Logger LoggerInstance
    {
        get => _loggerInstance;
        set => _loggerInstance = value;
    }
    
    internal static bool IsFamilyDocument
    {
        get { return CurrentUIDocument.Document.IsFamilyDocument; }
    }
    
    /// <summary>
    /// The list is public, and readonly fixes only the reference, not its contents.
    /// </summary>
    public static readonly List<BuiltInCategory> ParameterCategories = new List<BuiltInCategory>()
    {
        BuiltInCategory.INVALID,
        BuiltInCategory.OST_SWallRectOpening,
        (BuiltInCategory)(-2001074),
    };
}
