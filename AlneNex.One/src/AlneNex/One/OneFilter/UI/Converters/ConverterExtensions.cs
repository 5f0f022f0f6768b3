/*
 * What the filter tool's converters call on their values (written from their callers): a value
 * read as a whole number, 0 when it is none, and an error caught in a converter written to the
 * trace.
 */
using System;
using System.Diagnostics;

namespace AlneNex.One.OneFilter.UI.Converters
{
    internal static class ConverterExtensions
    {
        internal static int ToIntSafe(this object value) =>
            value != null && int.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), out var number) ? number : 0;

        internal static void Error(this object source, Exception ex) => Trace.TraceError($"{source.GetType().Name}: {ex}");
    }
}
