/*
 * The per-document cache of the parameter grid's pending operations, which ModelWindow writes on
 * closing and reads back on opening. Written from those callers: the rows not yet applied (new
 * rows, and existing rows marked for delete, duplicate, rename or type change) as JSON, in a file
 * named after the document under the tool's folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models.Enums;
using Newtonsoft.Json;
using ParameterInfo = AlneNex.One.ParaManager.Models.ParameterInfo;

namespace Support
{
    internal static class JsonCacheGenerator
    {
        private class ParameterOperation
        {
            public long Id { get; set; }
            public string Name { get; set; }
            public string ModifiedName { get; set; }
            public UpdateStates State { get; set; }
            public bool IsInstance { get; set; }
            public string Description { get; set; }
            public string TypeString { get; set; }
            public List<long> CategoryIds { get; set; }
        }

        /// <summary>The rows that are not in the document as they stand, as JSON.</summary>
        internal static string GenerateParameterOperation(IEnumerable<ParameterInfo> parameters)
        {
            var operations = parameters.Where(p => p.UpdateState != UpdateStates.Existing).Select(p => new ParameterOperation
            {
                Id = p.Id,
                Name = p.Name,
                ModifiedName = p.ParameterModifiedName,
                State = p.UpdateState,
                IsInstance = p.IsInstance,
                Description = p.Description,
                TypeString = p.TypeValue?.TypeString,
                CategoryIds = p.GetCategoryIds()
            }).ToList();
            return JsonConvert.SerializeObject(operations);
        }

        /// <summary>
        /// Marks the existing rows again as they were left, and adds the new rows back. Entries
        /// whose parameter is no longer in the document are skipped.
        /// </summary>
        internal static void LoadParameterOperation(ICollection<ParameterInfo> parameters, string json)
        {
            if (string.IsNullOrEmpty(json)) return;
            var operations = JsonConvert.DeserializeObject<List<ParameterOperation>>(json) ?? [];
            foreach (var operation in operations)
            {
                if (operation.Id != 0 && operation.State != UpdateStates.New)
                {
                    var existing = parameters.FirstOrDefault(p => p.Id == operation.Id);
                    if (existing == null) continue;
                    existing.ParameterModifiedName = operation.ModifiedName;
                    existing.SetState(operation.State);
                    continue;
                }
                var parameter = new ParameterInfo();
                parameter.Name = operation.Name;
                parameter.Value = operation.Name;
                parameter.EntryType = parameter.AllowedEntryTypes.FirstOrDefault(a => a.ParameterStorge == ParametersStorgeEnum.SharedParameter);
                parameter.TypeValue = parameter.AllowedTypes.FirstOrDefault(x => x.TypeString == operation.TypeString);
                parameter.Instance = operation.IsInstance;
                parameter.Description = operation.Description;
                parameter.SetCategoryIds(operation.CategoryIds ?? []);
                parameters.Add(parameter);
            }
        }
    }

    internal static class CacheValueToJson
    {
        private static string PathOf(string key) =>
            Path.Combine(SessionState.CurrentFolderHandler.AlneNexAppSubFoldersPath, "ParameterOperations", key + ".json");

        internal static string Read(string key) => File.Exists(PathOf(key)) ? File.ReadAllText(PathOf(key)) : null;

        internal static void Write(string key, string json)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(key)));
            File.WriteAllText(PathOf(key), json);
        }
    }

    internal static class DocumentNameExtensions
    {
        /// <summary>The document's title, the key of its cache file.</summary>
        internal static string GetDocumentName(this Document document) => document.Title;
    }
}
