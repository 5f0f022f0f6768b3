/*
 * Gathers rooms, spaces, links, phases, view types, view templates, levels and editable parameters
 * from one Revit document using FilteredElementCollector queries. Each method builds a new
 * collector over the document given to the constructor, so results reflect the model at call time
 * and nothing is cached between calls. Host rooms and spaces are merged with those found in loaded
 * linked documents, and each linked element is paired with the link instance it came from.
 * Parameter lists are sampled from the first room, space or view found, kept only when writable
 * and stored as string or double, then merged and de-duplicated for naming choices.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Extensions;
using AlneNex.RoomPro.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    internal class ElementCollector
    {
        /// <summary>
        /// Every query runs against this document; linked documents are reached only through the
        /// link instances it contains.
        /// </summary>
        private readonly Document _document;

        public ElementCollector(Document doc)
        {
            _document = doc;
        }

        public IEnumerable<Element> CollectElementsOfCategory(BuiltInCategory builtInCategory)
        {
            // WhereElementIsNotElementType keeps instances and drops their types; ToElements
            // materializes the result as a list.
            return new FilteredElementCollector(_document).OfCategory(builtInCategory).WhereElementIsNotElementType().ToElements();
        }

        public List<RevitLinkInstance> CollectLinkedFiles()
        {
            List<RevitLinkInstance> linkedFiles = new List<RevitLinkInstance>();
            // OfType keeps only RevitLinkInstance elements, and the loop copies them into a new
            // list the caller owns.
            foreach (var link in new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_RvtLinks).WhereElementIsNotElementType().ToElements().OfType<RevitLinkInstance>())
            {
                linkedFiles.Add(link);
            }
            return linkedFiles;
        }

        public IEnumerable<SpatialElement> CollectSpatialElements(BuiltInCategory builtInCategory)
        {
            // The query is lazy and runs when enumerated. Area is in square feet, and elements at
            // or below 0.001 are skipped, so zero-area elements never reach callers.
            return new FilteredElementCollector(_document).OfCategory(builtInCategory).WhereElementIsNotElementType()
                .Cast<SpatialElement>().Where(x => x.Area > 0.001);
        }

        public IEnumerable<SpatialElement> CollectSpatialElementsInActiveView(BuiltInCategory builtInCategory)
        {
            // Scoping the collector to the active view's id limits results to elements in that
            // view, so ActiveView must not be null.
            return new FilteredElementCollector(_document, _document.ActiveView.Id).OfCategory(builtInCategory).WhereElementIsNotElementType()
                .Cast<SpatialElement>().Where(x => x.Area > 0.001);
        }

        public List<Room> CollectRoomsInModel()
        {
            // The Location check adds a second filter after the area filter, so only placed rooms
            // with area above 0.001 remain.
            return CollectSpatialElements(BuiltInCategory.OST_Rooms).Cast<Room>()
                .Where(x => x.Location != null).ToList();
        }

        public List<Space> CollectSpacesInModel()
        {
            return CollectSpatialElements(BuiltInCategory.OST_MEPSpaces).Cast<Space>()
                .Where(x => x.Location != null).ToList();
        }

        public List<ModelRoom> CollectModelRooms()
        {
            List<ModelRoom> rooms = new List<ModelRoom>();

            // The 0.01 threshold is stricter than the 0.001 one inside CollectSpatialElements. For
            // example, a room of area 0.005 passes that method but is dropped here. The empty list
            // created above is replaced by this result.
            rooms = CollectSpatialElements(BuiltInCategory.OST_Rooms)
                .Cast<Room>().Where(x => x.Area > 0.01)
                .Select(x => x.CreateModelRoom()).ToList();

            // Linked rooms skip CollectSpatialElements, so this 0.01 check is their only filter.
            // Host rooms come first in the result, and linked rooms are appended after them.
            List<ModelRoom> modelRooms = GetRoomsInLinkedFile()
                .Where(x => x.Item1.Area > 0.01)
                .Select(x => x.Item1.CreateModelRoom(x.Item2, true)).ToList();

            rooms.AddRange(modelRooms);

            return rooms;
        }

        public List<ModelSpace> CollectModelSpaces()
        {
            List<ModelSpace> spaces = new List<ModelSpace>();

            spaces = CollectSpatialElements(BuiltInCategory.OST_MEPSpaces)
                .Cast<Space>().Where(x => x.Area > 0.01)
                .Select(x => x.CreateModelSpace()).ToList();

            // Linked spaces go through the same single area check as linked rooms and are appended
            // after the host spaces.
            List<ModelSpace> modelSpaces = GetSpacesInLinkedFile()
                .Where(x => x.Item1.Area > 0.01)
                .Select(x => x.Item1.CreateModelSpace(x.Item2, true)).ToList();

            spaces.AddRange(modelSpaces);

            return spaces;
        }

        public List<Tuple<Room, RevitLinkInstance>> GetRoomsInLinkedFile()
        {
            // All links in the host are searched, with no view scope, unlike
            // GetSpatialElementsInLinkedFile.
            var links = new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_RvtLinks).WhereElementIsNotElementType().ToElements().ToList();

            var rooms = new List<Tuple<Room, RevitLinkInstance>>();

            foreach (var link in links.OfType<RevitLinkInstance>())
            {
                var linkedDoc = link.GetLinkDocument();
                // A link that is not loaded yields no document and contributes nothing.
                if (linkedDoc != null)
                {
                    // The using declaration disposes the collector when the if block ends, which
                    // is after the loop below has read it.
                    using var linkedRooms =
                        new FilteredElementCollector(linkedDoc).OfCategory(BuiltInCategory.OST_Rooms)
                            .WhereElementIsNotElementType();

                    // No area or Location filter is applied here, so unplaced and zero-area rooms
                    // are included. Callers do the filtering.
                    foreach (var room in linkedRooms.Cast<Room>())
                    {
                        rooms.Add(Tuple.Create(room, link));
                    }
                }
            }
            return rooms;
        }

        public List<Tuple<Space, RevitLinkInstance>> GetSpacesInLinkedFile()
        {
            var links = new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_RvtLinks).WhereElementIsNotElementType().ToElements().ToList();

            var spaces = new List<Tuple<Space, RevitLinkInstance>>();

            foreach (var link in links.OfType<RevitLinkInstance>())
            {
                var linkedDoc = link.GetLinkDocument();
                if (linkedDoc != null)
                {
                    using var linkedSpaces =
                        new FilteredElementCollector(linkedDoc).OfCategory(BuiltInCategory.OST_MEPSpaces)
                            .WhereElementIsNotElementType();

                    foreach (var space in linkedSpaces.Cast<Space>())
                    {
                        spaces.Add(Tuple.Create(space, link));
                    }
                }
            }

            return spaces;
        }

        public List<Tuple<SpatialElement, RevitLinkInstance>> GetSpatialElementsInLinkedFile()
        {
            // Only links present in the active view are searched, but the rooms and spaces inside
            // each linked document are not limited to any view.
            var links = new FilteredElementCollector(_document, _document.ActiveView.Id).OfCategory(BuiltInCategory.OST_RvtLinks).WhereElementIsNotElementType().ToElements().ToList();

            var spaces = new List<Tuple<SpatialElement, RevitLinkInstance>>();

            foreach (var link in links.OfType<RevitLinkInstance>())
            {
                var linkedDoc = link.GetLinkDocument();
                if (linkedDoc != null)
                {
                    using var linkedSpaces =
                        new FilteredElementCollector(linkedDoc).OfCategory(BuiltInCategory.OST_MEPSpaces)
                            .WhereElementIsNotElementType();

                    // Spaces and rooms are both cast to SpatialElement so they can share one tuple
                    // type. For each link, its spaces come before its rooms.
                    foreach (var space in linkedSpaces.Cast<SpatialElement>())
                    {
                        spaces.Add(Tuple.Create(space, link));
                    }

                    using var linkedRooms =
                        new FilteredElementCollector(linkedDoc).OfCategory(BuiltInCategory.OST_Rooms)
                            .WhereElementIsNotElementType();

                    foreach (var room in linkedRooms.Cast<SpatialElement>())
                    {
                        spaces.Add(Tuple.Create(room, link));
                    }
                }
            }

            return spaces;
        }

        public IEnumerable<ViewFamilyType> CollectViewTypes(ViewFamily viewFamily)
        {
            // OfClass(ViewFamilyType) returns type elements, and the ViewFamily test keeps only
            // those of the requested family.
            return new FilteredElementCollector(_document).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                .Where(vft => vft.ViewFamily == viewFamily);
        }

        public IEnumerable<Phase> CollectPhases()
        {
            return new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Phases).WhereElementIsNotElementType().Cast<Phase>();
        }

        public IEnumerable<View> CollectSectionViewTemplates()
        {
            // Distinct uses View's default equality. The template and section tests must both
            // pass.
            return new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Views).Cast<View>()
                .Where(x => x.IsTemplate).Where(x => x.IsSectionView()).Distinct();
        }

        public IEnumerable<View> CollectCalloutViewTemplates()
        {
            return new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Views).Cast<View>()
                .Where(x => x.IsTemplate).Where(x => x.IsCalloutView()).Distinct();
        }

        public IEnumerable<ViewTemplate> CollectSectionModelViewTemplates()
        {
            // Templates are sorted by ViewTemplateName before ViewTemplate.none is inserted at
            // index 0, so none always stays first. For example, templates B and A become [none, A,
            // B].
            var modelViews = new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Views).Cast<View>()
                .Where(x => x.IsTemplate).Where(x => x.IsSectionView()).Distinct()
                .Select(x => x.CreateModelView()).OrderBy(x => x.ViewTemplateName).ToList();

            modelViews.Insert(0, ViewTemplate.none);

            return modelViews;
        }

        public IEnumerable<ViewTemplate> CollectCalloutModelViewTemplates()
        {
            // Same ordering rule as the section list, applied to callout templates.
            var modelViews = new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Views).Cast<View>()
                .Where(x => x.IsTemplate).Where(x => x.IsCalloutView()).Distinct()
                .Select(x => x.CreateModelView()).OrderBy(x => x.ViewTemplateName).ToList();

            modelViews.Insert(0, ViewTemplate.none);

            return modelViews;
        }

        public IEnumerable<View> CollectViewTemplates()
        {
            return new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Views).Cast<View>()
                .Where(x => x.IsTemplate).Distinct();
        }

        public IEnumerable<Parameter> CollectRoomParameters()
        {
            // Parameters come from one sample room, the first placed host room. When the model has
            // no rooms, this method returns null rather than an empty sequence.
            var room = CollectRoomsInModel().FirstOrDefault();
            if (room != null)
            {
                // Only writable string or double parameters are kept. GetOrderedParameters()
                // leaves out parameters that are not shown in the properties palette.
                return room.GetOrderedParameters().Where(x => x.StorageType == StorageType.String || x.StorageType == StorageType.Double)
                    .Where(x => !x.IsReadOnly);
            }

            return null;
        }

        public IEnumerable<Parameter> CollectSpaceParameters()
        {
            var spaces = CollectSpacesInModel();
            // With no placed spaces, the result is an empty sequence instead of null.
            if (!spaces.Any()) return Enumerable.Empty<Parameter>();
            var space = spaces.FirstOrDefault();
            if (space != null)
            {
                return space.GetOrderedParameters().Where(x => x.StorageType == StorageType.String || x.StorageType == StorageType.Double)
                    .Where(x => !x.IsReadOnly);
            }

            return null;
        }

        public IEnumerable<Parameter> CollectSpatialElementParameters()
        {
            // A null room result becomes an empty list, so the space parameters can always be
            // appended after the room parameters. Names shared by rooms and spaces can appear
            // twice at this stage.
            var parameters = CollectRoomParameters()?.ToList() ?? new List<Parameter>();

            if (parameters is not null)
            {
                parameters.AddRange(CollectSpaceParameters() ?? new List<Parameter>());
            }
            else
            {
                return CollectSpaceParameters() ?? new List<Parameter>();
            }

            return parameters;
        }

        public IEnumerable<Parameter> CollectViewParameters()
        {
            var collector = new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Views)
                .WhereElementIsNotElementType().OfClass(typeof(View)).Cast<View>();

            // Sorting by name makes the sample deterministic: the parameters come from the
            // alphabetically first view, which may be a template because templates are not
            // excluded.
            var views = collector.OrderBy(x => x.Name).ToList();

            if (!views.Any()) return Enumerable.Empty<Parameter>(); // Return empty if no view exists

            var firstView = Enumerable.FirstOrDefault(views);

            // The result is materialized, restricted to writable string or double parameters, and
            // ordered by definition name.
            return firstView.GetOrderedParameters().Distinct().Where(x => x.StorageType == StorageType.Double || x.StorageType == StorageType.String).Where(x => !x.IsReadOnly).OrderBy(x => x.Definition.Name).ToList();

        }

        public IEnumerable<NamingParameter> CollectSpatialElementNamingParameters()
        {
            var parameters = CollectSpatialElementParameters();

            // The combined room and space list is reduced by ParameterEqualityComparer, and each
            // survivor is wrapped as an element parameter and ordered by Name. The storage filter
            // repeats the one applied upstream.
            return parameters.Where(x => x.StorageType == StorageType.String || x.StorageType == StorageType.Double).
                Distinct(new ParameterEqualityComparer()).Select(x => new NamingParameter(x, NamingParameterType.ElementParameter)).OrderBy(x => x.Name);

        }

        public BrowserOrganization GetAllSheetsBrowser()
        {
            // The browser organization in force for sheets is returned, or null if there is none
            // (the Revit API gives an organization no editable flag).
            var sheetBrowsers = new FilteredElementCollector(_document).OfClass(typeof(BrowserOrganization))
                .Cast<BrowserOrganization>()
                .Where(x => x.Id == BrowserOrganization.GetCurrentBrowserOrganizationForSheets(_document)?.Id);

            return sheetBrowsers.FirstOrDefault();
        }

        public IEnumerable<Parameter> GetProjectInformation()
        {
            // Unlike the other parameter lists, read-only project information parameters are kept.
            var parameters = _document.ProjectInformation.GetOrderedParameters().Where(x => x.StorageType == StorageType.String || x.StorageType == StorageType.Double);
            return parameters.OrderBy(x => x.Definition.Name);
        }

        public Level FindMatchingOrNearestLevel(Level referenceLevel)
        {
            // Levels whose id value is -1 are excluded. Sorting by elevation makes the first exact
            // match the lowest one.
            var allLevels = new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Levels).WhereElementIsNotElementType()
                .Cast<Level>().Where(x => x.Id.Value != -1).OrderBy(x => x.Elevation).ToList();


            var referenceElevation = referenceLevel.Elevation;

            // Find a level with the same or nearest elevation
            var matchingLevel = allLevels.FirstOrDefault(lvl => lvl.Elevation.IsAlmostEqualTo(referenceElevation));
            if (matchingLevel is not null) return matchingLevel;

            // OrderBy is stable and the list is already sorted by elevation, so ties go to the
            // lower level. With levels at 0, 10 and 20 and a reference of 15, the differences are
            // 15, 5 and 5, and the level at 10 is returned.
            var roomBasedLevel = allLevels.OrderBy(x => Math.Abs(x.Elevation - referenceElevation)).FirstOrDefault();

            // This is reached only when the document has no usable levels at all, and in that case
            // an exception is thrown instead of returning null.
            if (roomBasedLevel is null) throw new ArgumentNullException(nameof(referenceLevel));

            return roomBasedLevel;
        }
    }
}
