/*
 * Writes the elements chosen in the window into a Revit selection filter when the external event
 * runs, all inside one transaction. CurrentSelectionInfo and SelectedElements must be set before
 * the event is raised, because Execute reads them without checks.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneFilter.CommonLibrary;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using System.Collections.Generic;

namespace Support
{
    internal class SaveFiltersEvent : ExternalEventInfo
    {
        private SelectionInfo currentSelectionInfo;
        private List<ElementId> selectedElements;
        public SaveFiltersEvent()
        {
            SetName("OneFilter_SaveFilters");
        }

        public SelectionInfo CurrentSelectionInfo
        {
            get { return currentSelectionInfo; }
            set { currentSelectionInfo = value; }
        }

        public List<ElementId> SelectedElements
        {
            get { return selectedElements; }
            set { selectedElements = value; }
        }

        public override void Execute(UIApplication app)
        {
            Document document = app.ActiveUIDocument.Document;
            // Document changes need an open transaction; it is named with the event's name and
            // committed at the end.
            using (Transaction trans = new Transaction(document))
            {
                trans.Start(GetName());

                // An existing filter is reused when Id resolves to a
                // SelectionFilterElement. A missing element, or one of another type, leads to a
                // new filter named Name.
                Element selectionFilter = document.GetElement(new ElementId(CurrentSelectionInfo.Id));

                SelectionFilterElement selectionFilterElement = null;
                if (selectionFilter != null)
                {
                    selectionFilterElement = selectionFilter as SelectionFilterElement;
                }

                if (selectionFilterElement == null)
                {
                    selectionFilterElement = SelectionFilterElement.Create(document, CurrentSelectionInfo.Name);
                }

                if (selectionFilterElement != null)
                {
                    // The ids are added to the filter's current members, and the same selection is
                    // then recorded through FilterSetManager.
                    selectionFilterElement.AddSet(SelectedElements);

                    FilterSetManager.AddUpdateSelectionFilter(CurrentSelectionInfo, SelectedElements);

                }
                trans.Commit();
            }
        }
    }
}
