/*
 * Plain data holder for a level: its element id, an elevation and a name. LevelId starts as
 * Constants.InvalidElementId, so an unset level can be told apart from a real one.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.PointKit.Models
{
    public class P2RFALevel
    {
        private double elevation;
        private string name;
        private ElementId levelId = Constants.InvalidElementId;

        public P2RFALevel()
        {

        }

        public ElementId LevelId
        {
            get => levelId;
            set => levelId = value;
        }

        public double Elevation
        {
            get => elevation;
            set => elevation = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }


    }



}
