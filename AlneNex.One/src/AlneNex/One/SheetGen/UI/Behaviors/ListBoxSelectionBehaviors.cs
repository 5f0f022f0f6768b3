/*
 * Subclasses of the generic selection behaviors that add no members. All but the list-box one fix
 * the item type, so they can be named in XAML or code without a type argument.
 */
using AlneNex.One.UIBehaviours.Behaviors;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.UI.Behaviors
{
    public class ParametersListBoxSelectionBehavior<T> : ListBoxSelectionBehavior<T>
    {
    }

    public class SheetsInfoSelectionBehavior : DataGridSelectionBehavior<SheetInfo>
    {

    }

    public class ViewsSelectionBehavior : DataGridSelectionBehavior<ViewManagerView>
    {

    }

    public class ViewsTempSelectionBehavior : DataGridSelectionBehavior<ViewManagerView>
    {

    }

    public class PlaceholdersSelectionBehavior : DataGridSelectionBehavior<PlaceholderSheet>
    {

    }

}
