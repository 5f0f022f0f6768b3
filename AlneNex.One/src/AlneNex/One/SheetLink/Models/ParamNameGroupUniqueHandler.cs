/*
 * Numbers the display names of parameters about to be exported so that repeated names stay
 * distinct. AssignUniqueNames first records each parameter in the manager's
 * ExportedOtherParameterNames. If the comparer already finds an equal entry there, the row takes
 * the index stored under that name instead. It then groups the rows by display name, numbers the
 * rows still at index 0, and writes each new number back to the cached entry with that name.
 */
using AlneNex.One.SheetLink.Enums;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.SheetLink.Models
{
    public class ParamNameGroupUniqueHandler
    {
        private string name;
        private long id;
        private OtherParamTypes otherParamType;
        private string storageType;
        private string fieldType;
        /// <summary>
        /// Zero means no number yet; only rows still at zero are numbered in the second pass.
        /// </summary>
        private int paramNameGroupIndex = 0;
        public string Name { get => name; set => name = value; }
        public long Id { get => id; set => id = value; }
        public OtherParamTypes OtherParamType { get => otherParamType; set => otherParamType = value; }
        
        public string StorageType { get => storageType; set => storageType = value; }
        public string FieldType { get => fieldType; set => fieldType = value; }
        public int ParamNameGroupIndex { get => paramNameGroupIndex; set => paramNameGroupIndex = value; }

        internal static void AssignUniqueNames(ParameterManagerBase manager, List<RevitParameter> to_be_added_params)
        {
            foreach (var row in to_be_added_params)
            {
                var param = new ParamNameGroupUniqueHandler
                {
                    ParamNameGroupIndex = row.DisplayNameIndex,
                    Name = row.DisplayName,
                    Id = row.Id,
                    OtherParamType = row.OtherParamType,
                    StorageType = row.StorageType,
                    FieldType = row.FieldType
                };
                // ExportedOtherParameterNames lives on the manager, so entries recorded in earlier
                // calls still affect this one.
                if (!manager.ExportedOtherParameterNames.Contains(param, new GroupUniqueComparer()))
                {
                    manager.ExportedOtherParameterNames.Add(param);
                }
                else
                {
                    // Find matches by Name alone and takes the first cached entry; if none has
                    // that name, the row keeps its own index.
                    var cachedEntry = manager.ExportedOtherParameterNames.Find(x => x.Name == param.Name);
                    if (cachedEntry != null)
                    {
                        param.ParamNameGroupIndex = cachedEntry.ParamNameGroupIndex;
                        row.DisplayNameIndex = cachedEntry.ParamNameGroupIndex;
                    }
                }


            }

            var rowsByDisplayName = to_be_added_params.GroupBy(x => x.DisplayName).ToDictionary(x => x.Key, y => y.ToList());
            foreach (var row in rowsByDisplayName)
            {
                int paramNameID = 1;
                var rows = row.Value;
                // Example: three rows named Area with indices 0, 0 and 2 give a maximum of 2, so
                // numbering starts at 3. A single row always starts at 1.
                if (rows.Count > 1)
                {
                    rows = row.Value.OrderBy(x => x.DisplayNameIndex).ToList();
                    paramNameID = rows.Max(x => x.DisplayNameIndex);
                    paramNameID++;
                }

                // Rows that already carry a nonzero index keep it; in the example, the two zero
                // rows become 3 and 4.
                rows = rows.Where(x => x.DisplayNameIndex == 0).ToList();

                foreach (var innerRow in rows)
                {
                    innerRow.DisplayNameIndex = paramNameID;
                    // When several rows share a name, this first matching entry is overwritten
                    // each time, so it ends up holding the last number assigned.
                    var cachedEntry = manager.ExportedOtherParameterNames.Find(x => x.Name == innerRow.DisplayName);

                    if (cachedEntry != null)
                    {
                        cachedEntry.ParamNameGroupIndex = innerRow.DisplayNameIndex;
                    }
                    paramNameID++;
                }
            }
        }

      
    }
}
