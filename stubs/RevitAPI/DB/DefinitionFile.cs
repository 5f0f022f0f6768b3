// Revit API stand-in (host program): a shared parameter file (kept in memory; read from and written to its text file).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    public class DefinitionFile : APIObject
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
            if (File.Exists(filename)) Read();
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        // The shared parameter file's text form: tab-separated GROUP and PARAM records.
        private void Read()
        {
            var groupNames = new System.Collections.Generic.Dictionary<string, DefinitionGroup>();
            foreach (var line in File.ReadAllLines(Filename))
            {
                var f = line.Split('\t');
                if (f[0] == "GROUP" && f.Length >= 3) groupNames[f[1]] = Groups.Create(f[2], save: false);
                else if (f[0] == "PARAM" && f.Length >= 6 && groupNames.TryGetValue(f[5], out var group))
                {
                    var options = new ExternalDefinitionCreationOptions(f[2], new ForgeTypeId(f[3])) { GUID = Guid.Parse(f[1]) };
                    if (f.Length >= 7) options.Visible = f[6] == "1";
                    if (f.Length >= 8) options.Description = f[7];
                    if (f.Length >= 9) options.UserModifiable = f[8] == "1";
                    group.Definitions.Add(options, save: false);
                }
            }
        }

        internal void Save()
        {
            var sb = new StringBuilder();
            sb.AppendLine("# This is a Revit shared parameter file.");
            sb.AppendLine("*META\tVERSION\tMINVERSION");
            sb.AppendLine("META\t2\t1");
            sb.AppendLine("*GROUP\tID\tNAME");
            var groups = Groups.Cast<DefinitionGroup>().ToList();
            for (int i = 0; i < groups.Count; i++) sb.AppendLine("GROUP\t" + (i + 1) + "\t" + groups[i].Name);
            sb.AppendLine("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE");
            for (int i = 0; i < groups.Count; i++)
                foreach (ExternalDefinition d in groups[i].Definitions)
                    sb.AppendLine(string.Join("\t", "PARAM", d.GUID.ToString(), d.Name, d.GetDataType().TypeId, "", (i + 1).ToString(CultureInfo.InvariantCulture),
                        d.Visible ? "1" : "0", d.Description, d.UserModifiable ? "1" : "0", d.HideWhenNoValue ? "1" : "0"));
            try { File.WriteAllText(Filename, sb.ToString()); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
