/*
 * State the windows share: whether the add-in has licence-gated actions (set when a plugin
 * registers with the licensing), and the logger of the most recently loaded window.
 */
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.AppManagement
{
    public static class LibAppManager
    {
        public static bool IsUnauthorizedActionsExist { get; set; }

        public static ICustomLogger LoggerInstance { get; set; }
    }
}
