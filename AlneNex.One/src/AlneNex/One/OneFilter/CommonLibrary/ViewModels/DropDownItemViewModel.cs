/*
 * A drop-down entry with a name, an optional icon loaded from the add-in's embedded images, a
 * width for that icon and a hidden flag.
 */
using System;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;

namespace AlneNex.One.OneFilter.CommonLibrary.ViewModels;

public class DropDownItemViewModel
{
  private readonly BitmapImage? _image;
  private string _name;
  private int _size;

  public DropDownItemViewModel(string name, string imageName, int imageWidth, bool isCollapsed = false,
    bool oneFilter = false)
  {
    _name = name;

    var prefix = "AlneNex.One";
    const string path = "OneFilter/CommonLibrary/UI/Resources/Images";

    // For example, "excel" resolves to the pack URI of
    // OneFilter/CommonLibrary/UI/Resources/Images/excel.png in the AlneNex.One assembly. A blank
    // name leaves the icon null, so Image then returns null.
    if (!string.IsNullOrWhiteSpace(imageName))
      _image = new BitmapImage(
        new Uri($"pack://application:,,,/{prefix};component/{path}/{imageName}.png"));

    IsHidden = isCollapsed;
    ImageWidth = imageWidth;
  }

  public DropDownItemViewModel(string name)
  {
    _name = name;
  }

  public string Name
  {
    get => _name;
    set => _name = value;
  }

  public BitmapImage Image => _image!;

  public int ImageWidth
  {
    get => _size;
    set => _size = value;
  }

  public bool IsHidden
  {
    get;
    set;
  }

  /// <summary>
  /// Marks the entry a drop-down starts on and returns to (the colour tab's no-op reset entry).
  /// </summary>
  public bool IsDefault { get; set; }
}
