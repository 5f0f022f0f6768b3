// Revit API stand-in (host program): the engines registered with the session, by identifier.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.PointClouds
{
    public static class PointCloudEngineRegistry
    {
        private static readonly Dictionary<string, IPointCloudEngine> Engines = new Dictionary<string, IPointCloudEngine>(StringComparer.OrdinalIgnoreCase);
        public static IList<string> GetSupportedEngines() => Engines.Keys.ToList();
        public static void RegisterPointCloudEngine(string identifier, IPointCloudEngine engine, bool isFileBased)
        {
            if (Engines.ContainsKey(identifier)) throw new Exceptions.ArgumentException("An engine with this identifier is already registered.");
            Engines[identifier] = engine;
        }
        public static void UnregisterPointCloudEngine(string identifier) { if (Engines.TryGetValue(identifier, out var e)) { Engines.Remove(identifier); e.Free(); } }
        internal static IPointCloudEngine Find(string identifier) => Engines.TryGetValue(identifier, out var e) ? e : null;
    }
}
