/*
 * The sources the filter window's flash messages come from (written from its caller, the window,
 * which unsubscribes from all of them when it unloads): each is kept as the step that unsubscribes
 * from it.
 */
using System;
using System.Collections.Generic;

namespace AlneNex.One.OneFilter
{
    internal static class FlashMessageHandler
    {
        private static readonly List<Action> unsubscribeFromSources = new List<Action>();

        internal static void UnsubscribeFromAllSources()
        {
            unsubscribeFromSources.ForEach(unsubscribe => unsubscribe());
            unsubscribeFromSources.Clear();
        }
    }
}
