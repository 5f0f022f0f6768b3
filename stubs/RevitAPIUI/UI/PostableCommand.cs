// Revit API stand-in (host program): the Revit commands an add-in may post.
namespace Autodesk.Revit.UI
{
    public enum PostableCommand { ManageViewTemplates = 33004, SheetIssuesOrRevisions = 33175, Worksets = 33034 }
}
