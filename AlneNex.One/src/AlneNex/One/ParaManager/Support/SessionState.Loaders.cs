/*
 * The rest of SessionState: the loaders its constructor runs, which fill the lists every parameter
 * row picks from (columns, parameter groups, the shared file's groups, categories, disciplines, data
 * types and mappings) for the session's document. Written from the constructor and the readers of
 * those lists.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Enums;
using AlneNex.One.ParaManager.Models;

namespace Support
{
    internal partial class SessionState
    {
        /// <summary>The column layout the last window left, else none.</summary>
        private static void GetColumns()
        {
            ChoosedColumns = Globals.SelectedItem ?? new List<Column>();
        }

        /// <summary>The Revit parameter groups, and the groups of the session's shared parameter file for export.</summary>
        private static void GetGroups()
        {
            Groups = GroupInfo.GroupsInfo;
            var exportGroups = new List<ParameterGroup>();
            var file = string.IsNullOrEmpty(SharedParameterFile) ? null : Doc.Application.OpenSharedParameterFile();
            if (file != null)
            {
                foreach (DefinitionGroup group in file.Groups)
                {
                    exportGroups.Add(new ParameterGroup { Name = group.Name, Value = group.Name, FileName = SharedParameterFile, GroupType = (int)GroupTypes.AttachedFile });
                }
            }
            ExportGroups = exportGroups;
        }

        /// <summary>
        /// The document's categories that parameters can be bound to, by name; those whose elements
        /// can be nested families; and those a family type parameter can name.
        /// </summary>
        private static void GetCategories()
        {
            var categories = Doc.Settings.Categories.Cast<Category>().Where(c => c.AllowsBoundParameters).OrderBy(c => c.Name).ToList();
            Categories = categories.Select(ToCategoryInfo).ToList();
            NestFamilyCategories = categories.Where(c => c.CategoryType == CategoryType.Model && c.CanAddSubcategory).Select(ToCategoryInfo).ToList();
            FamilyTypeParamCategories = Doc.Settings.Categories.GenerateCategoryInfos();
        }

        private static void GetDisciplines()
        {
            Disciplines = DisciplineInfo.DisciplinesInfo;
        }

        /// <summary>The data types: every type, and those offered for a new parameter (all but the family type entry in a project).</summary>
        private static void GetParameterTypes()
        {
            ParameterTypesAll = ParameterTypeInfo.ParameterTypeInfos;
            ParameterTypes = ParameterTypeInfo.ParameterTypeInfos.Where(t => Doc.IsFamilyDocument || !t.IsParamType).ToList();
            MappingParameters = MappingParameter.Create();
        }

        /// <summary>The Generic Models category, which the family type picker always offers.</summary>
        internal static CategoryInfo ExtraCategory
        {
            get
            {
                var category = Doc?.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);
                return category == null ? new CategoryInfo { Name = nameof(BuiltInCategory.OST_GenericModel), BuiltInCategory = BuiltInCategory.OST_GenericModel, Id = (long)BuiltInCategory.OST_GenericModel } : ToCategoryInfo(category);
            }
        }

        internal static CategoryInfo ToCategoryInfo(Category category) => new CategoryInfo
        {
            Name = category.Name,
            Value = category.Name,
            Id = category.Id.Value,
            BuiltInCategory = category.BuiltInCategory
        };
    }

    internal static class CategoriesExtensions
    {
        /// <summary>The categories a family type parameter can name, by name.</summary>
        internal static List<CategoryInfo> GenerateCategoryInfos(this Categories categories) =>
            categories.Cast<Category>()
                .Where(c => c.AllowsBoundParameters && c.CategoryType != CategoryType.Annotation && c.IsVisibleInUI)
                .OrderBy(c => c.Name)
                .Select(SessionState.ToCategoryInfo)
                .ToList();
    }
}
