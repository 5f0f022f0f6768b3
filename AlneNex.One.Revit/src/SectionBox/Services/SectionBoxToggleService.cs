/*
 * Switches the active 3D view's section box on or off in one transaction, deciding from its
 * VIEWER_BOUND_ACTIVE parameter. The active view must be a View3D; otherwise the cast throws
 * before any transaction starts.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Revit.SectionBox.Enums;

namespace AlneNex.One.Revit.SectionBox.Services;

public class SectionBoxToggleService
{
    public void Execute(UIApplication app)
    {
        UIDocument uiDocument = app.ActiveUIDocument;
        ProcessOperation(uiDocument);
    }

    private static void ProcessOperation(UIDocument doc)
    {
        View3D view3D = (View3D)doc.ActiveView;
        using Transaction transaction = new(doc.Document, "Toggle SectionBox");
        transaction.Start();
        Parameter parameter = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE);
        int state = parameter.AsInteger();
        switch (state)
        {
            case 0:
                // Value 0 takes this branch: the box stored on the view is read and set back
                // unchanged.
                BoundingBoxXYZ boundingBox = view3D.GetSectionBox();
                view3D.SetSectionBox(boundingBox);
                break;
            case 1:
                parameter.Set(0);
                break;
            default:
                // Any other value throws, and the transaction is disposed without Commit, so it
                // rolls back.
                throw new InvalidOperationException(state.ToString());
        }
        transaction.Commit();
    }
}
