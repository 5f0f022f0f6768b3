/*
 * Plain row data for one failed element: name, numeric element id, category and error text, set
 * once through the constructor.
 */
namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

public class Report
{
    /// <summary>
    /// Stored as a long and rebuilt into an ElementId when selecting; no setter here raises change
    /// notification.
    /// </summary>
    private long _elementId;
    private string _category;
    private string _name;
    private string _errorMessage;

    public Report(string name, long elementId, string category, string errorMessage)
    {
        Name = name;
        ElementId = elementId;
        Category = category;
        ErrorMessage = errorMessage;
    }

    public long ElementId
    {
        get => _elementId;
        set => _elementId = value;
    }

    public string Category
    {
        get => _category;
        set => _category = value;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public string ErrorMessage
    {
        get => _errorMessage;
        set => _errorMessage = value;
    }
}
