/*
 * The tracing the filter window's extra features run (written from its caller, the window, which
 * stops all of it when it unloads, with the Filter tab's own): each kept as the step that stops it.
 */
using System;
using System.Collections.Generic;

namespace AlneNex.One.OneFilter
{
    internal static class ExtraFeaturesHelper
    {
        private static readonly List<Action> stopTracing = new List<Action>();

        internal static void StopAllTracing()
        {
            stopTracing.ForEach(stop => stop());
            stopTracing.Clear();
        }
    }
}
