/*
 * A named item of the model offered in the settings (a view type, a phase, a view template, a room
 * or space), with the id of the element it stands for.
 */
using AlneNex.One.Commons.Models;

namespace AlneNex.RoomPro.Models
{
    public class ModelObject : ModelBase
    {
        private string _name;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public long Id { get; set; } = -1;

        public override string ToString() => Name;
    }
}
