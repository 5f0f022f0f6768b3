/*
 * A room or space of the model (or of a linked model) as the room views grid shows it, with the
 * views the tool made for it. What the tool made is kept in extensible storage: on the element
 * itself, or, for a linked one, on its link instance under the element's unique id (the linked
 * model can't be changed). Status compares what is kept with the model: no view left is Not
 * Created, a room whose area moved since is Changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.One.QuickViews.Models.Dto;
using AlneNex.RoomPro.Enums;

namespace AlneNex.RoomPro.Models
{
    [Schema("A02A83F8-DC27-41C2-ADEC-8EFA412CD230", "ModelSpatialElement", Documentation = "Views made for a room or space.")]
    [XmlInclude(typeof(ModelRoom))]
    [XmlInclude(typeof(ModelSpace))]
    public abstract class ModelSpatialElement : ModelObject, IRevitEntity
    {
        [XmlIgnore]
        public SpatialElement Element { get; set; }

        [XmlIgnore]
        public RevitLinkInstance LinkInstance { get; set; }

        public bool IsLinked { get; set; }

        [XmlIgnore]
        public bool IsRoom => Element is Room;

        public string Number { get; set; }

        public string LevelName { get; set; }

        /// <summary>The area when the views were made.</summary>
        public double Area { get; set; }

        public List<long> SectionElevationViewIds { get; set; } = new();

        public List<long> CallOutViewIds { get; set; } = new();

        [XmlIgnore]
        public ViewStatus SectionElevationStatus => StatusOf(SectionElevationViewIds);

        [XmlIgnore]
        public ViewStatus CallOutStatus => StatusOf(CallOutViewIds);

        [XmlIgnore]
        public int ViewCount => ExistingViews(SectionElevationViewIds).Count() + ExistingViews(CallOutViewIds).Count();

        /// <summary>The key of a linked element on its link instance.</summary>
        public string GetGuidFromElement() => Element.UniqueId;

        internal void LoadStoredData()
        {
            var stored = IsLinked ? ModelSpatialLinkedElementsDto.GetEntity(LinkInstance, GetGuidFromElement()) : ModelSpatialElementDto.GetEntity(Element);
            if (stored == null) return;
            Area = stored.Area;
            SectionElevationViewIds = stored.SectionElevationViewIds;
            CallOutViewIds = stored.CallOutViewIds;
        }

        /// <summary>Must run inside a transaction of the host document.</summary>
        internal void SaveStoredData()
        {
            Area = Element.Area;
            if (IsLinked) ModelSpatialLinkedElementsDto.SetEntity(LinkInstance, this, GetGuidFromElement());
            else ModelSpatialElementDto.SetEntity(Element, this);
            OnPropertyChanged(nameof(SectionElevationStatus));
            OnPropertyChanged(nameof(CallOutStatus));
            OnPropertyChanged(nameof(ViewCount));
        }

        internal Document HostDocument => IsLinked ? LinkInstance.Document : Element.Document;

        /// <summary>The room's placement in the host model (a linked one is moved by its link).</summary>
        internal Transform Transform => IsLinked ? LinkInstance.GetTotalTransform() : Transform.Identity;

        internal IEnumerable<View> ExistingViews(IEnumerable<long> ids) =>
            ids.Select(id => HostDocument.GetElement(new ElementId(id)) as View).Where(v => v != null);

        private ViewStatus StatusOf(List<long> ids)
        {
            if (Element == null || !ExistingViews(ids).Any()) return ViewStatus.NotCreated;
            return Math.Abs(Area - Element.Area) > 1e-6 ? ViewStatus.Changed : ViewStatus.Created;
        }
    }

    public class ModelRoom : ModelSpatialElement
    {
    }

    public class ModelSpace : ModelSpatialElement
    {
    }
}
