/*
 * The rest of SyncReport: how its log lines write a duration (seconds, two decimals).
 */
using System.Globalization;

namespace Support
{
    internal sealed partial class SyncReport
    {
        private static string FormatSeconds(double milliseconds) => (milliseconds / 1000d).ToString("0.00", CultureInfo.InvariantCulture);
    }
}
