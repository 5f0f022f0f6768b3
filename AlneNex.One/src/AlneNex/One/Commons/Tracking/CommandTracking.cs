/*
 * The start and end marks that the ribbon commands put around their work, all recorded by the
 * usage tracker (a stand-in, see stubs/AlneNex.Tracker): UsageTracker.StartCommand/EndCommand by name,
 * the PointKit marks SubFeatureStartTracker.Start and SubFeatureFinishTracker.Finish by sub-feature, and
 * ModuleTracker.PushMethodStart/End by command id. FeatureIdentifiers name the features.
 */
using AlneNex.Tracker;
using AlneNex.Tracker.Models;

namespace Support
{
    public static class UsageTracker
    {
        public static void StartCommand(string name) => Tracker(name).UsageTrack(name + " started");

        public static void EndCommand(string name) => Tracker(name).UsageTrack(name + " finished");

        private static AlneNexTracker Tracker(string plugin) =>
            new AlneNexTracker(new TrackerConfig { Application = "Revit", ParentPlugin = plugin });
    }

    public static class SubFeatureStartTracker
    {
        public static void Start(string subFeature) => UsageTracker.StartCommand(subFeature);
    }

    public static class SubFeatureFinishTracker
    {
        public static void Finish(string subFeature) => UsageTracker.EndCommand(subFeature);
    }
}

namespace AlneNex.One.Utility.Tracker
{
    public static class ModuleTracker
    {
        public static void PushMethodStart(object commandId) => Support.UsageTracker.StartCommand(commandId?.ToString());

        public static void PushMethodEnd(object commandId) => Support.UsageTracker.EndCommand(commandId?.ToString());
    }
}

namespace AlneNex.One.Commons.Defines
{
    public static class FeatureIdentifiers
    {
        public const string PointKit = nameof(PointKit);
    }

    public static class SubFeatureIdentifiers
    {
        public const string PointKit = nameof(PointKit);
    }
}
