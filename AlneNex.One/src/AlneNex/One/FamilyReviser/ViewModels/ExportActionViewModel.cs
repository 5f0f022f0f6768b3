/*
 * An entry of the edit tab's export and import combo: its text, icon name and width, whether it is
 * hidden from the list, and the action to run when it is picked.
 */
namespace AlneNex.One.FamilyReviser.ViewModels
{
    public class ExportActionViewModel
    {
        public ExportActionViewModel(string name, string imageName, int imageWidth, ExportAction action, bool isHidden = false)
        {
            Name = name;
            ImageName = imageName;
            ImageWidth = imageWidth;
            Action = action;
            IsHidden = isHidden;
        }

        public string Name { get; }
        public string ImageName { get; }
        public int ImageWidth { get; }
        public ExportAction Action { get; }
        public bool IsHidden { get; }
    }
}
