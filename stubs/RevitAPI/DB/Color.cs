// Revit API stand-in (host program): an RGB colour.
namespace Autodesk.Revit.DB
{
    public class Color : APIObject
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public static Color InvalidColorValue => new Color(0, 0, 0) { IsValid = false };
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
        public bool IsValid { get; private set; } = true;
    }
}
