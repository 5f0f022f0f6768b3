/*
 * Holds one dropdown entry's name, image, image width and hidden flag. It raises no change
 * notification, so bound controls won't see later edits.
 */
using System.Windows.Media.Imaging;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public class DropDownItemViewModel
{
    private BitmapImage? _image;
    private string _name;
    private int _imageWidth;
    private bool _isHidden;

    public DropDownItemViewModel(string name)
    {
        Name = name;
        IsHidden = false;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }
    public BitmapImage? Image => _image;
    public int ImageWidth { get => _imageWidth; set => _imageWidth = value; }
    public bool IsHidden { get => _isHidden; set => _isHidden = value; }
    public bool IsEnabled { get; set; }

}
