/*
 * Carries per-sheet data whose two element-id lists are filled lazily: the first read of each list
 * calls its loader and caches the answer.
 */
using System;
using System.Collections.Generic;

namespace Support;

internal class SheetDetails
{
    private IList<Autodesk.Revit.DB.ElementId> _detailingElements;
    private IList<Autodesk.Revit.DB.ElementId> _nonAdditionalRevisions;
    /// <summary>
    /// Stays null until a caller assigns the sheet's title block.
    /// </summary>
    private Autodesk.Revit.DB.FamilyInstance _titleBlock = null;
    private Func<IList<Autodesk.Revit.DB.ElementId>> _detailingElementsLoader;
    private Func<IList<Autodesk.Revit.DB.ElementId>> _nonAdditionalRevisionsLoader;

    public SheetDetails()
    {

    }

    public Autodesk.Revit.DB.FamilyInstance TitleBlock
    {
        get { return _titleBlock; }
        set { _titleBlock = value; }
    }

    public IList<Autodesk.Revit.DB.ElementId> DetailingElements
    {
        get
        {
            // The first read fixes the value. A missing loader or a null answer caches an empty
            // list, and a loader assigned afterwards is never called. Later reads return the same
            // list object.
            return _detailingElements ??= 
                   _detailingElementsLoader?.Invoke() 
                   ?? new List<Autodesk.Revit.DB.ElementId>();
        }
    }

    public IList<Autodesk.Revit.DB.ElementId> NonAdditionalRevisions
    {
        get
        {
            return _nonAdditionalRevisions ??= 
                   _nonAdditionalRevisionsLoader?.Invoke() 
                   ?? new List<Autodesk.Revit.DB.ElementId>();
        }
    }

    public Func<IList<Autodesk.Revit.DB.ElementId>> DetailingElementsLoader
    {
        get { return _detailingElementsLoader; }
        set { _detailingElementsLoader = value; }
    }

    public Func<IList<Autodesk.Revit.DB.ElementId>> NonAdditionalRevisionsLoader
    {
        get { return _nonAdditionalRevisionsLoader; }
        set { _nonAdditionalRevisionsLoader = value; }
    }
}
