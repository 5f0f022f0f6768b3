/*
 * Keeps spatial data for many elements on one link instance, keyed by a unique id string, inside
 * one XML-wrapped collection.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ExtensibleStorage;

using AlneNex.One.QuickViews.Models;

using AlneNex.RoomPro.Models;

using Support;

namespace AlneNex.One.QuickViews.Models.Dto;

[Schema("E5FA3A2D-6B06-42A9-BAB0-3F3948277197", "SpatialLinkedElementsStoredDataDto")]
public class ModelSpatialLinkedElementsDto : BaseDto<ModelSpatialLinkedElements>
{
    public ModelSpatialLinkedElementsDto() { }
    public static ModelSpatialElement GetEntity(Element rvtLinkInstance, string uniqueGuid)
    {
        var stored = rvtLinkInstance.GetFromExtensibleStorage<ModelSpatialLinkedElementsDto>();
        ModelSpatialLinkedElements? data = stored is null ? null : stored.GetAsInstance();
        // Returns null when the instance stores nothing or when no pair has that key.
        return data is null ? null! : data.GetModelSpatialElement(uniqueGuid)!;
    }
    public static void SetEntity(Element rvtLinkInstance, ModelSpatialElement elementData, string uniqueGuid)
    {
        var stored = rvtLinkInstance.GetFromExtensibleStorage<ModelSpatialLinkedElementsDto>();
        stored ??= new ModelSpatialLinkedElementsDto();
        // This is a read-modify-write: an absent entity or empty string starts a new collection,
        // then the entry for uniqueGuid is added or replaced and the whole collection is written
        // back.
        var data = string.IsNullOrEmpty(stored.EntityData) ? new ModelSpatialLinkedElements() : stored.GetAsInstance()!;
        data.AddModelSpatialElementData(uniqueGuid, elementData);
        stored.SetAsString(data);
        _ = rvtLinkInstance.SetToExtensibleStorage(stored);
    }
}
