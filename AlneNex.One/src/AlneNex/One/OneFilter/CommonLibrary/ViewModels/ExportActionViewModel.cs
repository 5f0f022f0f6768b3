/*
 * Drop-down entry that also carries the ExportAction to run when it is chosen; isHidden sets the
 * base IsHidden flag.
 */
namespace AlneNex.One.OneFilter.CommonLibrary.ViewModels;

public class ExportActionViewModel : DropDownItemViewModel
{
  private ExportAction _action;

  public ExportActionViewModel(string name, string imageName, int imageWidth, ExportAction action,
    bool isHidden = false, bool oneFilter = false)
    : base(name, imageName, imageWidth, isHidden, oneFilter)
  {
    _action = action;
  }

  public ExportAction Action
  {
    get => _action;
    set => _action = value;
  }
}
