/*
 * Runs the same check as TemplateInfo.IsOldTemplate, but deserialises into the property-less
 * TemPlateInfo; a non-null result means a legacy template.
 */
using System;
namespace SheetLinkOld
{
    [Serializable]
    public class TemPlateInfo
    {
        public TemPlateInfo() { }

        internal static bool IsLegacyTemplate(string IndividualSheetsTemplateXMLPath)
        {
            try
            {
                if (Support.XMLUtility.DeserialiseInfo<TemPlateInfo>(IndividualSheetsTemplateXMLPath) != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Failures are tracked, not rethrown, and the method answers false.
                new AlneNex.Tracker.Logger.Client().Track(new AlneNex.Tracker.Logger.Exception.ExceptionDetailRequest(ex));
            }
            return false;
        }
    }
}
