/*
 * The rest of the copy-parameters panel: the families it lists, the pick filter that lets only family instances be
 * picked as the source, the family and text checks its handlers call, and the kinds of decimal
 * point a typed number may hold. Written from the panel's handlers.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    public partial class TransformParameters
    {
        /// <summary>The families the panel lists, which the transfer handler brings up to date.</summary>
        public System.Collections.ObjectModel.ObservableCollection<AlneNex.One.ParaManager.Models.FamilyInfo> ItemsSource => ExchangeFamilyParameters;
    }

    /// <summary>Lets a pick accept only family instances.</summary>
    internal class SelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem) => elem is FamilyInstance;

        public bool AllowReference(Reference reference, XYZ position) => true;
    }

    /// <summary>Which decimal points a typed number may hold.</summary>
    public enum Points
    {
        None,
        Dot,
        Comma,
        Both
    }

    internal static class TransformPanelExtensions
    {
        internal static bool IsNotNullOrDefault(this Family family) => family != null && family.Id != ElementId.InvalidElementId;

        /// <summary>A family that cannot be opened for editing (a system family).</summary>
        internal static bool IsSystemFamily(this Family family) => !family.IsEditable;

        internal static bool IsNullOrEmptyString(this string text) => string.IsNullOrEmpty(text);

        /// <summary>
        /// True (the typed text is blocked) when it holds a character that is no digit, minus sign
        /// or allowed decimal point.
        /// </summary>
        internal static bool OnlyNumber(this string text, bool marginZero, Points points) =>
            (text ?? string.Empty).Any(c => !char.IsDigit(c) && c != '-'
                && !(c == '.' && (points == Points.Dot || points == Points.Both))
                && !(c == ',' && (points == Points.Comma || points == Points.Both)));
    }
}
