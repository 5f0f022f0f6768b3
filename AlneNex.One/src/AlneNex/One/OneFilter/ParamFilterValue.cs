/*
 * Wraps a parameter value string and gives static helpers that load, drop or pick values in an
 * auto-complete box through its provider's value editor.
 */
using AlneNex.One.OneFilter.Enums;
using AlneNex.WpfControls.Editors;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.OneFilter;

public class ParamFilterValue
{
    private string paramValue;

    public ParamFilterValue(string value)
    {
        ParamValue = value;
    }

    public string ParamValue
    {
        get { return paramValue; }
        set { paramValue = value; }
    }

    internal static void ApplyFilterValues(AutoCompleteTextBox autoCompleteTextBox, List<string> source, FilterTypes filter)
    {
        ((ParamValueProvider)autoCompleteTextBox.Provider).SetValues(source, filter);
    }

    internal static void ResetAutoComplete(AutoCompleteTextBox autoCompleteTextBox)
    {
        ((ParamValueProvider)autoCompleteTextBox.Provider).Clear();
    }

    internal static void SetSelectedItem(AutoCompleteTextBox autoCompleteTextBox, string value)
    {
        ParamFilterValue item = null;

        if (!string.IsNullOrEmpty(value))
        {
            // This is an exact, case-sensitive match against the editor's entries, which must be
            // ParamFilterValue items. If several entries are equal, the first one wins.
            item = ((ParamValueProvider)autoCompleteTextBox.Provider).CurrentParmValues
                .FirstOrDefault(x => x.ParamValue == value);
        }

        if (item != null)
        {
            autoCompleteTextBox.SelectedItem = item;
        }
        else
        {
            // Reached when nothing matches or the value is null or empty: the selection is cleared
            // and the value is shown as free text instead.
            autoCompleteTextBox.SelectedItem = null;
            autoCompleteTextBox.CustomItemText = value;
        }
    }
}
