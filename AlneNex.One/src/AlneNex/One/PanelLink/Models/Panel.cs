/*
 * One panel schedule of the model as the window lists it: the schedule's name, its view, the
 * electrical equipment (panel) it is of, and whether the user ticked it for export.
 * Written from its callers (the panel name selector in Support, the window's list).
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.PanelLink.Models
{
    public class Panel : ModelBase
    {
        private bool _isSelected = true;

        public string Name { get; set; }

        public ElementId ScheduleId { get; set; }

        public ElementId EquipmentId { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
