/*
 * The rest of FamilyInfo: the other names the transfer view reads a family's name, id and filter
 * state by, and ticking it with notification. Written from those callers.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.ParaManager.Models
{
    public partial class FamilyInfo
    {
        public string FamilyName => Name;

        public long FamilyId => ID;

        /// <summary>Whether the last search shows the family.</summary>
        public bool IsVisible
        {
            get => IsPassFilter;
            set => IsPassFilter = value;
        }

        public void SetAndNotify(bool isChecked) => IsChecked = isChecked;

        /// <summary>The transferred parameters the family already has.</summary>
        public List<ParameterInfo> ExistedParameter { get; } = new List<ParameterInfo>();

        /// <summary>The family's parameters, as the transfer panel names them.</summary>
        public System.Collections.ObjectModel.ObservableCollection<ParameterInfo> Collection => Parameters;

        /// <summary>The tick of the transfer panel.</summary>
        public bool IsSelected
        {
            get => IsChecked;
            set => IsChecked = value;
        }

        /// <summary>Whether instances of the family are placed in its document.</summary>
        public bool IsUsed => Family?.Document != null &&
            new FilteredElementCollector(Family.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Any(i => i.Symbol?.Family?.Id == Family.Id);
    }

    public static class FamilyInfoExtensions
    {
        /// <summary>Gives the families that have no id yet the id of the document's family of their name.</summary>
        public static void AddMissingValue(this IList<FamilyInfo> families, Document document)
        {
            foreach (var family in families.Where(f => f.ID == 0))
            {
                var match = new FilteredElementCollector(document).OfClass(typeof(Family)).FirstOrDefault(f => f.Name == family.Name);
                if (match != null)
                {
                    family.ID = match.Id.Value;
                }
            }
        }

        /// <summary>True when the text holds the other, ignoring case.</summary>
        public static bool ContainsWithStringComparison(this string text, string value) =>
            text != null && value != null && text.IndexOf(value, System.StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
