/*
 * Base of the entries that the ParaManager combo boxes and lists show (batch actions, groups,
 * storages, families, profiles): an id, a name and a value, with the display extras (title, image,
 * width, group) that the lists bind to. Written from the members its subclasses and their callers
 * use.
 */
using System.Windows.Media;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.ParaManager.Core.Base
{
    public class CmbBase : ModelBase
    {
        private string _name;
        private string _value;

        public long ID { get; set; }

        public string Name
        {
            get => _name;
            set { _name = value; OnPropertyChanged(); }
        }

        /// <summary>The entry's own text; an entry given only a name shows that name.</summary>
        public string Value
        {
            get => _value ?? _name;
            set { _value = value; OnPropertyChanged(); }
        }

        public string Title { get => Name; set => Name = value; }

        public string Content { get => Name; set => Name = value; }

        public string Subset { get; set; }

        public string Group { get; set; }

        public ImageSource ImagePath { get; set; }

        public double Width { get; set; }

        public double Percent { get; set; }

        public double SelectorPanelMaxHeight { get; set; }

        public bool IsDisabled { get; set; }

        /// <summary>The first entry of an action list, which only names the list and runs nothing.</summary>
        public bool IsPlaceholder { get; set; }

        public bool IsCategoryParameter { get; set; }

        public override string ToString() => Name;
    }
}
