/*
 * The engine identifiers PointKit registered with Revit in this session.
 */
using System.Collections.Generic;

namespace AlneNex.One.PointKit.Core.Base
{
    internal static class PointCloudEngineCache
    {
        internal static HashSet<string> Identifiers { get; } = new HashSet<string>();

        internal static void Register(string identifier)
        {
            Identifiers.Add(identifier);
        }
    }
}
