/*
 * Holds a shared selector that maps a Panel to its name, next to a static Func slot of the same
 * type.
 */
using System;
using AlneNex.One.PanelLink.Models;

namespace Support;

internal static class PanelHelpers
{
    [Serializable]
    internal sealed class PanelNameSelectors
    {
        public static Func<Panel, string> PanelNameSelector;

        public static readonly PanelNameSelectors DefaultPanelNameSelectors = new PanelNameSelectors();

        internal string SelectPanelName(Panel a)
        {
            return a.Name;
        }
    }
}
