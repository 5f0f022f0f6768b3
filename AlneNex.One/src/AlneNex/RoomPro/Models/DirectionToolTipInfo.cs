/*
 * Immutable pair of tooltip text and arrow angle for one direction, both fixed in the constructor
 * and exposed only through getter-only properties.
 */
namespace AlneNex.RoomPro.Models
{
    /// <summary>
    /// Tooltip information for a direction — pairs the tooltip text with the rotation angle
    /// needed to point the arrow icon in the correct direction.
    /// Angles are relative to North (0°) pointing clockwise: North=0, NE=45, East=90, SE=135, South=180, SW=225, West=270, NW=315.
    /// </summary>
    public class DirectionToolTipInfo
    {
        /// <summary>
        /// Creates a DirectionToolTipInfo.
        /// </summary>
        /// <param name="text">Tooltip text</param>
        /// <param name="arrowRotationAngle">Rotation angle in degrees (0-360), pointing clockwise from North</param>
        public DirectionToolTipInfo(string text, double arrowRotationAngle)
        {
            // Text is stored without a check, so null is kept as null.
            Text = text;
            // The angle is stored as given, with no range check or wrapping: passing 405 keeps 405
            // rather than 45, and a negative value stays negative.
            ArrowRotationAngle = arrowRotationAngle;
        }

        /// <summary>
        /// Tooltip text
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Rotation angle of the arrow icon in degrees (0-360), pointing clockwise from North.
        /// North = 0, NE = 45, East = 90, SE = 135, South = 180, SW = 225, West = 270, NW = 315.
        /// </summary>
        public double ArrowRotationAngle { get; }
    }
}
