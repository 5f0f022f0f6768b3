/*
 * Enums for alignment, border line styles and ramp editing modes, two delegates for progress and
 * completion callbacks, and the contract for items that a color ramp can paint.
 */
using System.Windows.Media;

namespace AlneNex.One.Commons.VisualizeFeature.Models
{
    #region Enums
    public enum VerticalAlignments { Bottom, Middle, Top }
    public enum HorizontalAlignments { Left, Center, Right }
    public enum BorderLinestyles { None, Hidden, Medium, Overhead, Thick, Thin }
    public enum NewRampMode { Edit, New }
    public enum CreationMode { Create, Update}
    /// <summary>
    /// Member names are used as they stand.
    /// </summary>
    public enum RampPlguinContext { OF, RO }
    public enum InputTypes
    {
        None,
        Text,
        Line,
        Rectangle,
    }
    #endregion Enums

    /// <summary>
    /// Receives an integer percent; the range is set by whoever raises it.
    /// </summary>
    public delegate void ReadProgressHandler(int percent);

    public delegate void TaskFinishedHandler();

    /// <summary>
    /// SortingValue is typed as object, so numbers or text can both be supplied as the sort key.
    /// </summary>
    public interface IColorable
    {
        public Color Color { get; set; }

        public object SortingValue { get; }

        public string CategoryName { get; }
    }


}
