/*
 * Read-only legend entry that pairs a family name, type name and parameter value with a WPF color.
 */
using System.Windows.Media;

namespace AlneNex.One.Commons.LegendUtil.Models.Interfaces
{
    public interface ILegendItem
    {
        string FamilyName { get; }

        string TypeName { get; }

        string ParameterValue { get; }

        Color Color { get; }
    }
}
