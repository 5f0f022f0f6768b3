/*
 * The choices of the room views tool: the eight compass directions (clockwise from north, in 45°
 * steps), the kinds of naming parts, the kind of view made for a room, the order and style of the
 * counted names, where the section height is measured from, and the shape of a callout.
 */
using AlneNex.One.LanguageDictionary;
using AlneNex.RoomPro.Models;

namespace AlneNex.RoomPro.Enums
{
    public static class SortingDirectionsExtensions
    {
        /// <summary>The direction's name and its arrow's angle, clockwise from north.</summary>
        public static DirectionToolTipInfo GetToolTip(this SortingDirections direction)
        {
            var text = direction switch
            {
                SortingDirections.North => LangDictQV.North,
                SortingDirections.NorthEast => LangDictQV.NorthEast,
                SortingDirections.East => LangDictQV.East,
                SortingDirections.SouthEast => LangDictQV.SouthEast,
                SortingDirections.South => LangDictQV.South,
                SortingDirections.SouthWest => LangDictQV.SouthWest,
                SortingDirections.West => LangDictQV.West,
                _ => LangDictQV.NorthWest
            };
            return new DirectionToolTipInfo(text, (int)direction * 45.0);
        }
    }

    public enum SortingDirections
    {
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest
    }

    public enum NamingParameterType
    {
        /// <summary>A parameter of the room or space.</summary>
        ElementParameter,
        /// <summary>A parameter of the project information.</summary>
        ProjectParameter,
        /// <summary>Text written by the user, used as it is.</summary>
        Text
    }

    public enum SectionOrElevation
    {
        Section,
        Elevation
    }

    public enum ClockOrder
    {
        Clockwise,
        Anticlockwise
    }

    public enum CountStyle
    {
        Number,
        Alphabet
    }

    public enum SectionHeightReference
    {
        Absolute,
        FromInstance
    }

    public enum CallOutShape
    {
        Rectangle,
        AlignedWithRoomBoundary
    }

    public enum ViewStatus
    {
        NotCreated,
        Created,
        Changed,
        Multiple
    }
}
