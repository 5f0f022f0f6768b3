/*
 * Groups the parameters used for a panel into circuit and equipment lists, along with a template
 * element id.
 */
using System.Collections.Generic;

namespace AlneNex.One.PanelLink.Models
{
    public class PanelParameters
    {
        public PanelParameters()
        {

        }

        public Autodesk.Revit.DB.ElementId TemplateId { get; set; }

        public List<PanelParameter> CircuitParams { get; set; }

        public List<PanelParameter> EquipParameters { get; set; }
    }
}
