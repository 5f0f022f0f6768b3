/*
 * Builds the tracking configuration and sends usage and exception events through a new
 * AlneNexTracker. Each Track call fetches the TrackerConfig from the add-in's container.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.Tracker;
using AlneNex.Tracker.Models;
using System;
using System.Threading.Tasks;

namespace AlneNex.One.Commons.Helpers
{
    public static class TrackerHelper
    {
        public static TrackerConfig Init(string parentPlugin,string revitVersion)
        {
            // Version is the version of the assembly containing TrackerHelper; the Revit version
            // arrives separately as revitVersion.
            return new TrackerConfig
            {
                Application = "Revit",
                Version = typeof(TrackerHelper).Assembly.GetName().Version.ToString(),
                ParentPlugin = parentPlugin,
                RevitVersion= revitVersion
            };
        }

        public static void Track(string pluginName)
        {
            var config = GeneralFunction.Container.GetService<TrackerConfig>(false);
            var tracker = new AlneNexTracker(config);
            tracker.UsageTrack(pluginName);
        }

        public static void Track(string pluginName,Exception ex,bool showErrorWindow=true)
        {
            var config = GeneralFunction.Container.GetService<TrackerConfig>(false);
            var tracker = new AlneNexTracker(config);

            // The exception report runs asynchronously and is not awaited, so the error window can
            // appear before it completes.
            Task task = tracker.ExceptionTrackAsync(pluginName, ex);

            if (showErrorWindow)
            {
                new ErrorWindow(ex, pluginName).Show();
            }
        }
    }
}
