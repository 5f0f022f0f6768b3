using System;
using AlneNex.One.SheetGen.Data;

namespace AlneNex.One.Commons
{
    public class UnitConverter
    {
        /// <summary>
        /// Reference to Revit's unit system ForgeTypeId
        /// </summary>
        private readonly Autodesk.Revit.DB.ForgeTypeId unitId = DocumentAccessProvider.Instance.CurrentDocument.GetUnits().GetFormatOptions(Autodesk.Revit.DB.SpecTypeId.Length).GetUnitTypeId();

        /// <summary>
        /// Convert value from internal unit system to Revit's user settings unit system 
        /// </summary>
        /// <param name="value">Value retrieved from Revit</param>
        public double ConvertFromInternalUnits(double value)
        {
            return Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(value, unitId);
        }

        /// <summary>
        /// Convert value from Revit's user settings unit system to internal unit system
        /// </summary>
        /// <param name="value">Received user input value</param>
        public double ConvertToInternalUnits(double value)
        {
            return Autodesk.Revit.DB.UnitUtils.ConvertToInternalUnits(value, unitId);
        }
    }
}
