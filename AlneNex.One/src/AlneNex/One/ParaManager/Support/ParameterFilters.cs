/*
 * The document-side steps of the parameter tool: the project parameters a document holds (as grid
 * rows), binding a row's definition to its categories and changing that binding, the shared
 * parameter file the document's session names, the temporary definition file the project branch
 * writes through, and the families of a project. Written from their callers (the model window,
 * SessionState, CreateParameterEventHandler and the transfer view).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace Support
{
    internal static class ParameterFilters
    {
        /// <summary>
        /// One row per parameter bound in the document (its project and shared parameters): name,
        /// data type, group, storage, instance or type, and the categories it is bound to. Every row
        /// is Existing, and its categories are the baseline later edits are compared with.
        /// </summary>
        internal static List<ParameterInfo> GetParameters(Document document)
        {
            var parameters = new List<ParameterInfo>();
            var iterator = document.ParameterBindings.ForwardIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                var definition = iterator.Key;
                var binding = iterator.Current as ElementBinding;
                var parameter = new ParameterInfo(definition);
                var isShared = definition is ExternalDefinition;
                parameter.IsSharedParameter = isShared;
                parameter.IsProjectParameter = !isShared;
                parameter.SelectedBinding = parameter.Bindings.FirstOrDefault(b => b.Storge == (isShared ? ParametersStorgeEnum.SharedParameter : ParametersStorgeEnum.ProjectParameter)) ?? parameter.SelectedBinding;
                parameter.Instance = binding is InstanceBinding;
                if (definition is InternalDefinition internalDefinition)
                {
                    parameter.Id = internalDefinition.Id.Value;
                }
                else if (definition is ExternalDefinition externalDefinition)
                {
                    parameter.Id = SharedParameterElement.Lookup(document, externalDefinition.GUID)?.Id.Value ?? 0;
                }
                var boundNames = binding?.Categories.Cast<Category>().Select(c => c.Name).ToList() ?? new List<string>();
                parameter.CheckForCategoriesChanges(parameter.Categories.Where(c => boundNames.Contains(c.Name)).ToList());
                parameter.RefreshAssignedCategories();
                parameter.BackupAssignedCategories = parameter.AssignedCategories;
                parameter.UpdateStates = UpdateStates.Existing;
                parameters.Add(parameter);
            }
            return parameters;
        }

        /// <summary>The shared parameter file the document's session names (empty when none).</summary>
        internal static string GetSharedParameterFile(Document document) => document.Application?.SharedParametersFilename ?? string.Empty;

        /// <summary>A new, not yet existing file path in the temporary folder for a definition file.</summary>
        internal static string GetTempFilePath() => Path.Combine(Path.GetTempPath(), "ParaManager_" + Guid.NewGuid().ToString("N") + ".txt");

        /// <summary>
        /// Binds the definition to the row's checked categories, as an instance or type parameter
        /// under the row's group. Categories that cannot be bound are left in the context's
        /// FailedCategories. The row then refers to the bound definition.
        /// </summary>
        internal static bool Create(ParameterCategoryContext context, ParameterInfo parameter, ExternalDefinition definition)
        {
            var categories = context.GetCategorySet(parameter.Categories.Where(c => c.IsChecked == true).ToList());
            if (categories.IsEmpty)
            {
                return false;
            }
            var binding = NewBinding(context, categories, parameter.Instance);
            var bindings = context.Document.ParameterBindings;
            var isCreated = bindings.Insert(definition, binding, parameter.GroupTypeId) || bindings.ReInsert(definition, binding, parameter.GroupTypeId);
            if (isCreated)
            {
                parameter.Definition = definition;
                parameter.Guid = definition.GUID.ToString();
                parameter.Id = SharedParameterElement.Lookup(context.Document, definition.GUID)?.Id.Value ?? parameter.Id;
            }
            return isCreated;
        }

        /// <summary>
        /// Binds the row's definition to its checked categories again, as instance or type. True when
        /// that changed the parameter's kind (instance to type or back).
        /// </summary>
        internal static bool ModifyParameterInCategories(ParameterCategoryContext context, ParameterInfo parameter)
        {
            var bindings = context.Document.ParameterBindings;
            var current = bindings.get_Item(parameter.Definition);
            var categories = context.GetCategorySet(parameter.Categories.Where(c => c.IsChecked == true).ToList());
            var binding = NewBinding(context, categories, parameter.Instance);
            bindings.ReInsert(parameter.Definition, binding, parameter.GroupTypeId);
            return current != null && (current is InstanceBinding) != parameter.Instance;
        }

        /// <summary>The project's families that hold none of the given parameters yet, each listing the ones it lacks.</summary>
        internal static List<FamilyInfo> GetFamiliesByParameters(Document document, List<ParameterInfo> parameters)
        {
            return new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>()
                .Where(f => f.IsEditable && !f.IsInPlace)
                .OrderBy(f => f.Name)
                .Select(f => new FamilyInfo(f, parameters))
                .ToList();
        }

        /// <summary>True for a family type definition (its data type is a category), which cannot be bound to other categories.</summary>
        internal static bool IsBindingRestricted(Definition definition) => definition != null && Category.IsBuiltInCategory(definition.GetDataType());

        private static ElementBinding NewBinding(ParameterCategoryContext context, CategorySet categories, bool isInstance) =>
            isInstance ? context.Application.Create.NewInstanceBinding(categories) : context.Application.Create.NewTypeBinding(categories);
    }

    internal partial class CreateParameterEventHandler
    {
        /// <summary>The temporary definition file the project branch writes a parameter's definition to, and removing a parameter.</summary>
        internal static class Labels
        {
            private const string GroupName = "ParaManager";

            /// <summary>
            /// Points the session at the temporary file, opens it and gives its group (made when
            /// missing); the session's own shared parameter file is named again afterwards.
            /// </summary>
            internal static DefinitionGroup GetDefinitionGroup(Autodesk.Revit.ApplicationServices.Application application, string path)
            {
                var sharedParametersFilename = application.SharedParametersFilename;
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, string.Empty);
                }
                try
                {
                    application.SharedParametersFilename = path;
                    var file = application.OpenSharedParameterFile();
                    return file.Groups.get_Item(GroupName) ?? file.Groups.Create(GroupName);
                }
                finally
                {
                    application.SharedParametersFilename = sharedParametersFilename;
                }
            }

            /// <summary>Removes the parameter's binding (and so the parameter) from the document; a read-only one stays.</summary>
            internal static bool RemoveParameterInCategories(Document document, Definition definition, bool isReadOnly)
            {
                if (definition == null || isReadOnly)
                {
                    return false;
                }
                return document.ParameterBindings.Remove(definition);
            }
        }
    }
}
