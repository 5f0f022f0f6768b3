/*
 * Holds the three export options for a linked schedule and converts them to and from JSON with
 * Newtonsoft.Json. ToJson builds a fresh instance from its arguments and serializes it. FromJson
 * reads the text back, logging the exception and returning null when parsing throws.
 */
using Newtonsoft.Json;
using Support;
using System.Xml.Serialization;

namespace AlneNex.One.SheetLink.Models
{
    public class ExportInfo
    {
        private int startRow = 0;
        private bool isSchedule = false;
        private bool isKeepFormating = false;

        /// <summary>
        /// The deserializer needs this constructor; any property missing from the JSON keeps its
        /// default of 0 or false.
        /// </summary>
        public ExportInfo()
        {

        }

        public int StartRow { get => startRow; set => startRow = value; }
        public bool IsSchedule { get => isSchedule; set => isSchedule = value; }
        public bool IsKeepFormating { get => isKeepFormating; set => isKeepFormating = value; }

        internal static string ToJson(int startRow, bool isSchedule, bool isKeepFormating)
        {
            ExportInfo perInfo = new ExportInfo();
            perInfo.StartRow = startRow;
            perInfo.IsSchedule = isSchedule;
            perInfo.IsKeepFormating = isKeepFormating;
            return JsonConvert.SerializeObject(perInfo);
        }

        internal static ExportInfo FromJson(string guid)
        {
            try
            {

                // The parameter holds the JSON text made by ToJson, despite its name.
                return JsonConvert.DeserializeObject<ExportInfo>(guid);


            }
            catch (System.Exception ex)
            {
                ExceptionLogger.LogException(SheetLinkContext.GetApplication(), ex);

            }
            return null;
        }
    }
}
