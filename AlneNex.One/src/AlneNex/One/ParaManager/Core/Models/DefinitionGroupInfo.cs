/*
 * One group of a shared parameter file: its number in the file's [GROUP] table and its name.
 * Written from its callers.
 */
using AlneNex.One.Commons.Models;

namespace AlneNex.One.ParaManager.Core.Models
{
    public class DefinitionGroupInfo : ModelBase
    {
        private string _name;

        public int Id { get; set; }

        public string Name
        {
            get => _name;
            set { _name = value; OnPropertyChanged(); }
        }

        public string GetName() => Name;

        public string GroupName
        {
            get => Name;
            set => Name = value;
        }

        public override string ToString() => Name;
    }
}
