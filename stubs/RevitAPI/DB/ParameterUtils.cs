// Revit API stand-in (host program): the built-in parameter groups, as ParameterUtils lists them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    public static class ParameterUtils
    {
        public static IList<ForgeTypeId> GetAllBuiltInGroups() =>
            typeof(GroupTypeId).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(ForgeTypeId))
                .Select(p => (ForgeTypeId)p.GetValue(null))
                .ToList();

        public static bool IsBuiltInGroup(ForgeTypeId groupTypeId) => groupTypeId != null && GetAllBuiltInGroups().Contains(groupTypeId);
    }
}
