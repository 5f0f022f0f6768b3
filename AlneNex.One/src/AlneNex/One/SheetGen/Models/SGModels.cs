/*
 * Holds the options for creating sheets from a template sheet: how many sheets to create and
 * whether views, legends and schedules carry over. The generic parameter only acts as a
 * constraint, because Template is typed as ISheetModel. The placeholder variant adds a checkbox
 * state and the placeholder sheet that the options apply to.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
namespace AlneNex.One.SheetGen.Models;

public class CreateSheetOptions<TSheet> : ModelBase, ICreateSheetOptions where TSheet : ISheetModel
{
    private ISheetModel _template;
    private bool _populateViews;
    private bool _keepLegends;
    private bool _keepSchedules;

    public CreateSheetOptions()
    {
    }

    public CreateSheetOptions(ISheetModel template, int numberToCreate)
    {
        Template = template;
        NumberToCreate = numberToCreate;
    }

    /// <summary>
    /// The null-forgiving getter hides that _template stays null until it is set, which the
    /// parameterless constructor never does.
    /// </summary>
    public ISheetModel Template
    {
        set => SetProperty(ref _template, value);
        get => _template!;
    }
    /// <summary>
    /// A plain auto-property, so unlike the other options it raises no change notification.
    /// </summary>
    public int NumberToCreate { set; get; }

    public bool PopulateViews
    {
        set => SetProperty(ref _populateViews, value);
        get => _populateViews;
    }

    public bool KeepLegends
    {
        set => SetProperty(ref _keepLegends, value);
        get => _keepLegends;
    }

    public bool KeepSchedules
    {
        set => SetProperty(ref _keepSchedules, value);
        get => _keepSchedules;
    }
}

public class CreateFromPlaceholderOptions : CreateSheetOptions<SheetInfo>
{
    private bool _isChecked;

    /// <summary>
    /// A placeholder becomes one sheet, which takes its number.
    /// </summary>
    public CreateFromPlaceholderOptions()
    {
        NumberToCreate = 1;
    }

    public bool IsChecked
    {
        set => SetProperty(ref _isChecked, value);
        get => _isChecked;
    }

    public PlaceholderSheet Placeholder { get; set; }
}
