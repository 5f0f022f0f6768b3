/*
 * A placeholder sheet of the document, or one waiting to be created, as the placeholders tab shows
 * it.
 */
namespace AlneNex.One.SheetGen;

public class PlaceholderSheet : SheetModelBase
{
    /// <summary>
    /// A placeholder whose own parameter values are filled, so built names read them first.
    /// </summary>
    public bool IsFullPlaceholder => Parameters.Count > 0;
}
