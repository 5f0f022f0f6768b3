/*
 * Defines a checkable named entry that carries an integer enum value. Only IsChecked raises a
 * change notification; IconText, Name, EnumValue and IsHidden change without one, so bound views
 * don't refresh when they change.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
namespace AlneNex.One.SheetGen.Models;
public class SelectionNamedItem : ModelBase
{
    private bool _isChecked;

    public SelectionNamedItem(int enumValue, string name)
    {
        EnumValue = enumValue;
        Name = name;
    }

    public bool IsChecked
    {
        set
        {
            _isChecked = value;
            OnPropertyChanged(nameof(IsChecked));
        }
        get => _isChecked;
    }
    public string IconText { set; get; }
    public string Name { set; get; }
    public int EnumValue { set; get; }
    public bool IsHidden { set; get; }

    /// <summary>
    /// 101 marks the entry standing for all items, 100 one that is never counted as ticked.
    /// </summary>
    public int Type { set; get; }

    public int Count { set; get; }

    private bool _isEnabled = true;

    public bool IsEnabled
    {
        set
        {
            _isEnabled = value;
            OnPropertyChanged(nameof(IsEnabled));
        }
        get => _isEnabled;
    }
}
