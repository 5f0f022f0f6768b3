/*
 * Holds one cache entry per key schedule: a schedule id, a parameter id and a map from element ids
 * to string values. A static list collects these entries for the whole process.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support
{
    class KeyScheduleData
    {
        internal static List<KeyScheduleData> KeyScheduleDataCache
        {
            get { return keyScheduleDataCache; }
            set { keyScheduleDataCache = value; }
        }
        /// <summary>
        /// Starts as an empty list, so readers never see null unless a caller assigns null through
        /// the setter.
        /// </summary>
        static List<KeyScheduleData> keyScheduleDataCache = new List<KeyScheduleData> ();
        long scheduleId;
        public long ScheduleId
        {
            get { return scheduleId; }
            set { scheduleId = value; }
        }
        long parameterId;
        public long ParameterId
        {
            get { return parameterId; }
            set { parameterId = value; }
        }
        Dictionary<long, string> elementsInKeySchedule = new Dictionary<long, string> ();
        public Dictionary<long, string> ElementsInKeySchedule
        {
            get { return elementsInKeySchedule; }
            set { elementsInKeySchedule = value; }
        }
    }
}
