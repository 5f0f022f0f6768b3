/*
 * Reports whether the XML file at the given path deserialises into TemplateInfo; any non-null
 * result counts as an old template.
 */
using System;

namespace SheetLinkOldV1
{
    [Serializable]
    public class TemplateInfo
    {
        public string TypeSelection { get; set; }
        public TemplateInfo() { }

        internal static bool IsOldTemplate(string IndividualSheetsTemplateXMLPath)
        {
            try
            {
                if (Support.XMLUtility.DeserialiseInfo<TemplateInfo>(IndividualSheetsTemplateXMLPath) != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading is sent to the tracker and yields false, so callers
                // never see it.
                new AlneNex.Tracker.Logger.Client().Track(new AlneNex.Tracker.Logger.Exception.ExceptionDetailRequest(ex));
            }
            return false;
        }
    }
}
