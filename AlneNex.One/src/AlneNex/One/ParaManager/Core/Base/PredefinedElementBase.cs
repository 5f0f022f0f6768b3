/*
 * Base of the predefined entries (categories, disciplines, groups, mappings) that every new
 * parameter row picks from: a name shown to the user and the value it stands for (the Revit
 * category or group id, the discipline). Written from the members its subclasses and their
 * callers use.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.ParaManager.Core.Base
{
    public class PredefinedElementBase
    {
        private string _value;

        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>The entry's own text; an entry given only a name stands for that name.</summary>
        public string Value
        {
            get => _value ?? Name;
            set => _value = value;
        }

        public BuiltInCategory BuiltInCategory { get; set; }

        public int LineWeight { get; set; }

        public override string ToString() => Name;
    }
}
