/*
 * Supplies suggestions to an editor from parameter values loaded by SetValues. SetValues must run
 * first so that the text list and its ParamFilterValue objects line up. GetSuggestions filters the
 * texts, sorts them as text or as numbers according to FilterType, then maps each text back to a
 * stored ParamFilterValue by exact match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.Utility.Other;
using AlneNex.WpfControls.Editors;
using Support;
using System.Collections;
using System.Globalization;

namespace AlneNex.One.OneFilter;

public class ParamValueProvider : ISuggestionProvider
{
    private FilterTypes _filterType = FilterTypes.StringFilter;
    private List<ParamFilterValue> _currentParmValues = [];
    private List<string> _listOfParamValues = [];

    public FilterTypes FilterType
    {
        get => _filterType;
        set => _filterType = value;
    }

    public List<ParamFilterValue> CurrentParmValues
    {
        get => _currentParmValues;
        set => _currentParmValues = value;
    }

    public List<string> ListOfParamValues
    {
        get => _listOfParamValues;
        set => _listOfParamValues = value;
    }

    public IEnumerable GetSuggestions(string filter)
    {
        var listOfStrings = new List<string>();

        // A non-empty filter keeps values that contain it in any case; for example, "wa" keeps
        // "Wall" and "Drywall". An empty or null filter keeps every value.
        if (!string.IsNullOrEmpty(filter))
        {
            foreach (var s in ListOfParamValues)
            {
                if (s.Contains(filter, StringComparison.OrdinalIgnoreCase))
                {
                    listOfStrings.Add(s);
                }
            }
        }
        else
        {
            listOfStrings = ListOfParamValues;
        }

        if (listOfStrings.Count > 1)
        {
            if (FilterType == FilterTypes.StringFilter)
            {
                var comparer = new DirectionalStringComparer(true);

                listOfStrings.Sort(comparer);
            }
            else if (FilterType == FilterTypes.NumberFilter)
            {
                var listOfDoubles = new List<double>();
                var listOfUnparsed = new List<string>();

                // Numeric sorting orders by value: "10", "2" and "1" become 1, 2, 10, where text
                // order would give "1", "10", "2". Equal numbers keep only one entry.
                foreach (var s in listOfStrings)
                {
                    double newVal;
                    var isConverted = double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out newVal);
                    if (!isConverted)
                    {
                        listOfUnparsed.Add(s);
                        continue;
                    }

                    if (!listOfDoubles.Contains(newVal))
                    {
                        listOfDoubles.Add(newVal);
                    }
                }

                listOfDoubles.Sort();

                // The numbers are formatted back with the current culture, so a number is returned
                // only when that text exactly equals a stored Value.
                listOfStrings = listOfDoubles.Select(a => a.ToString(CultureInfo.CurrentCulture)).Concat(listOfUnparsed).ToList();
            }
        }

        var listOfParmValues = new List<ParamFilterValue>();

        foreach (var s in listOfStrings)
        {
            // When several stored values share the same text, the first one is returned each time.
            var paramValue = CurrentParmValues.FirstOrDefault(a => a.ParamValue == s);
            if (paramValue != null)
            {
                listOfParmValues.Add(paramValue);
            }
        }

        return listOfParmValues;
    }

    public void SetValues(List<string> paramValues, FilterTypes filterType)
    {
        FilterType = filterType;
        // The caller's list is stored, not copied, so Clear later empties that same list.
        ListOfParamValues = paramValues;
        ConvertListToParamFilterValue(paramValues);
    }

    private void ConvertListToParamFilterValue(List<string> paramValues)
    {
        // CurrentParmValues is cleared and refilled in place, so a list a caller got from the
        // property stays current.
        CurrentParmValues.Clear();
        var paramCFVList = new List<ParamFilterValue>();
        foreach (var paramValue in paramValues)
        {
            var paramCFV = paramValue.ConvertStringValueToParamFilterValue();
            paramCFVList.Add(paramCFV);
        }

        CurrentParmValues.AddRange(paramCFVList);
    }

    public void Clear()
    {
        ListOfParamValues.Clear();
        CurrentParmValues.Clear();
    }
}
