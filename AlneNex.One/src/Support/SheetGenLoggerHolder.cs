/*
 * Provides one shared, settable Logger created with fixed names.
 */
using AlneNex.One.Commons.Logs;

namespace Support;

internal static class SheetGenLoggerHolder
{
    internal static Logger LoggerInstance { get; set; } = new Logger("AlneNexOne", "SheetGen");
}
