/*
 * Plain, settable copy of a Revit XYZ point, with a conversion back to a Revit point.
 */
namespace AlneNex.One.SheetGen
{
    public class XYZLocation
    {
        public XYZLocation()
        {

        }
        public XYZLocation(Autodesk.Revit.DB.XYZ p)
        {
            X = p.X;
            Y = p.Y;
            Z = p.Z;
        }
        public double X { get; set; }
        public double Y { get; set; }

        public double Z { get; set; }

        /// <summary>
        /// Rotation on the sheet, kept with the position of a placed view.
        /// </summary>
        public double Angle { get; set; }


        /// <summary>
        /// Builds a new Revit XYZ from the current X, Y and Z each call.
        /// </summary>
        public Autodesk.Revit.DB.XYZ GetLocationForRevit()
        {
            return new Autodesk.Revit.DB.XYZ(this.X, this.Y, this.Z);
        }


    }
}
