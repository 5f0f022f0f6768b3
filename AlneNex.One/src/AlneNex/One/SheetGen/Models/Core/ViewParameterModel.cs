/*
 * A parameter value of a view row in the view manager, apart from the project information values
 * that all views share.
 */
namespace AlneNex.One.SheetGen;

public class ViewParameterModel : ParameterModel
{
    public ViewParameterModel(SelectionParameter selectionParameter) : base(selectionParameter)
    {
    }
}
