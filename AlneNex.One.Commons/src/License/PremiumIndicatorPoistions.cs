/*
 * Lists where a premium star indicator can sit; None is value zero, so an unset field defaults to
 * it.
 */
namespace AlneNex.One.Commons.License
{
    /// <summary>
    /// Defines the position of the premium star indicator for the ribbon group and buttons.
    /// </summary>
    public enum PremiumIndicatorPoistions
    {
        None,
        Left,
        Right,
        TopLeft,
        TopRight
    }
}
