/*
 * Serializable numbering rule whose CustomValues BuildValueText joins, in list order, into one
 * text. Each entry supplies the step, a project information parameter, an instance parameter or
 * fixed text, and Separator goes between the non-empty pieces.
 */
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core.Models.Enums;

using Support;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace AlneNex.One.ReOrdering.Core.Models;

[Serializable]
[XmlInclude(typeof(CustomValue))]
[XmlInclude(typeof(CounterCustomValue))]
public class Rule
{
    #region Public Constructors

    public Rule()
    {
        ResetParameters = [];
        IsValid = true;
    }

    #endregion Public Constructors

    #region Public Properties

    public List<ResetParameter> ResetParameters { get; set; }

    public bool IsValid { get; set; }

    public string Name { get; set; }

    public List<CustomValue> CustomValues { get; set; }

    public string Separator { get; set; }

    public bool ResetCountOnParameterChange { get; set; }

    #endregion Public Properties

    #region Internal Methods

    /// <summary>
    /// The default rule is marked invalid, carries the localized ManualLevelUp name and has no
    /// custom values.
    /// </summary>
    internal static Rule CreateDefault()
    {
        var result = new Rule();

        result.IsValid = false;
        result.Name = LangDictRO.None;

        return result;
    }

    internal string BuildValueText(string step, Instance instance = null)
    {
        var value = new StringBuilder();

        var count = 0;

        // Entries whose Value is null are skipped, and a null CustomValues list gives an empty
        // result.
        foreach (var customValue in CustomValues?.Where(c => c.Value is not null) ??
                                                        [])
        {
            var str = "";

            switch (customValue.Type)
            {
                case CustomValueType.StartStep:
                    str = step;
                    break;

                case CustomValueType.ProjectInformation:
                    // Reads the named parameter from the active document's project information
                    // each time the text is built.
                    str = AppState.ActiveUIDocument.Document.ProjectInformation
                        .LookupParameter(customValue.Value)?.AsValueString();

                    break;

                case CustomValueType.Parameter:
                    {
                        // Without an instance the parameter name stays as a placeholder, so Mark
                        // becomes "{Mark}".
                        if (instance is null)
                            str = $"{{{customValue.Value}}}";
                        else
                        {
                            var variable = instance.ParameterInfoCollection?.FirstOrDefault(p => p.Name == customValue.Value);

                            // Running the evaluator first lets it update Value before Value is
                            // read. The ModifiedValue edit is not used.
                            variable?.EvaluateParameter?.Invoke(variable);

                            str = variable?.Value ?? "";
                        }

                        break;
                    }

                case CustomValueType.CustomField:
                    str = customValue.Value;
                    break;

                default:
                    break;
            }

            value.Append(str);

            // Example: step "3" then text "A" with separator "-" gives "3-A". An empty piece adds
            // no separator, and the last entry with a non-null Value never does.
            if (count != CustomValues.Count(c => c.Value is not null) - 1)
            {
                if (str != "" && str != null)
                    value.Append(Separator);
            }

            count++;
        }

        return value.ToString();
    }

    #endregion Internal Methods
}
