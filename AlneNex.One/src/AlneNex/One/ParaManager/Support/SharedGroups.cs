/*
 * The shared parameter file groups the import of a shared parameter file sorts its entries into,
 * and the look-ups it makes from a definition's data type. Written from ParameterTransferBase.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;

namespace Support
{
    internal abstract partial class ParameterTransferBase
    {
        /// <summary>The groups of the shared parameter file the session works with.</summary>
        internal static class GroupManager
        {
            internal static List<DefinitionGroupInfo> Groups { get; private set; }

            internal static void UpdateGroups(List<DefinitionGroupInfo> groups) => Groups = groups;
        }

        internal static class GroupTools
        {
            /// <summary>The groups of the session's shared parameter file, numbered as in the file.</summary>
            internal static List<DefinitionGroupInfo> GetAllGroupParameter()
            {
                var file = string.IsNullOrEmpty(SessionState.SharedParameterFile) ? null : SessionState.Doc?.Application.OpenSharedParameterFile();
                return file?.Groups.Cast<DefinitionGroup>().Select((g, i) => new DefinitionGroupInfo { Id = i + 1, Name = g.Name }).ToList()
                    ?? new List<DefinitionGroupInfo>();
            }
        }

        internal static class GroupHelper
        {
            /// <summary>Adds the group to the list with the next free number.</summary>
            internal static void AddSharedGroup(List<DefinitionGroupInfo> groups, DefinitionGroupInfo group)
            {
                group.Id = groups.Count == 0 ? 1 : groups.Max(g => g.Id) + 1;
                groups.Add(group);
            }
        }

        internal static class UnitTypeIdTransform
        {
            internal static ParameterTypeInfo GetParameterTypeInfo(ForgeTypeId dataType) => ParameterTypeInfo.FromDataType(dataType);

            /// <summary>The category a family type data type names.</summary>
            internal static BuiltInCategory GetCategory(ForgeTypeId dataType) => Category.GetBuiltInCategory(dataType);
        }

        internal static class CategoryInfoHelper
        {
            /// <summary>The session's entry for the category, else a new one named after it.</summary>
            internal static CategoryInfo GetCategoryInfo(BuiltInCategory category) =>
                CategoryInfo.Create().FirstOrDefault(c => c.BuiltInCategory == category)
                ?? new CategoryInfo { Name = LabelUtils.GetLabelFor(category), Value = LabelUtils.GetLabelFor(category), Id = (long)category, BuiltInCategory = category };
        }
    }
}
