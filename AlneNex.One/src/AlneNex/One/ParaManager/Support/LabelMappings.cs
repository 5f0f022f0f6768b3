/*
 * Keeps the names of new parameter rows unique among the rows of a grid. Written from its callers.
 */
using System.Collections.Generic;
using System.Linq;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace Support
{
    internal static class LabelMappings
    {
        /// <summary>The name itself when no row has it, else the name with the first free " 001" counter.</summary>
        internal static string GetUniqueLabel(string name, IEnumerable<ParameterInfo> rows)
        {
            var names = rows.Select(r => r.Name).ToList();
            if (!names.Contains(name))
            {
                return name;
            }
            for (var i = 1; ; i++)
            {
                var candidate = $"{name} {i:D3}";
                if (!names.Contains(candidate))
                {
                    return candidate;
                }
            }
        }

        /// <summary>The same, for a row brought in next to the given rows.</summary>
        internal static string DoubleGetNewName(string name, IEnumerable<ParameterInfo> rows) => GetUniqueLabel(name, rows);
    }
}
