// Revit API stand-in (host program): the project information element of a document.
namespace Autodesk.Revit.DB
{
    public class ProjectInformation : Element
    {
        public string Number { get; set; } = string.Empty;
        public string ClientName { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string Author { get; set; } = string.Empty;
        public string BuildingName { get; set; } = string.Empty;
        public string IssueDate { get; set; } = string.Empty;
        public string OrganizationName { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
    }
}
