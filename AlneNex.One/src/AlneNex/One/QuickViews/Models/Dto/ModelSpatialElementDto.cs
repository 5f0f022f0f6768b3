/*
 * Reads and writes one element's spatial data, stored on the element as an XML-wrapped entity.
 */
using Autodesk.Revit.DB;

using AlneNex.One.Commons.ExtensibleStorage;

using AlneNex.RoomPro.Models;

using Support;

namespace AlneNex.One.QuickViews.Models.Dto;

[Schema("0bf18aa8-1035-4772-b840-a9616db54fd3", "SpatialElementStoredDataDto")]
public class ModelSpatialElementDto : BaseDto<ModelSpatialElement>
{
    public ModelSpatialElementDto() { }
    public static ModelSpatialElement GetEntity(Element element)
    {
        var entity = element.GetFromExtensibleStorage<ModelSpatialElement>();
        // Falls back from a typed entity to this wrapper's XML, and finally to
        // SpatialElementCache.Current when the element stores neither.
        entity ??= element.GetFromExtensibleStorage<ModelSpatialElementDto>() is ModelSpatialElementDto stored ? stored.GetAsInstance()! : SpatialElementCache.Current;
        return entity;
    }
    public static void SetEntity(Element element, ModelSpatialElement settings)
    {
        var stored = new ModelSpatialElementDto();
        stored.SetAsString(settings);
        // Writing replaces the wrapper only; a typed ModelSpatialElement entity, if present, is
        // still read first.
        _ = element.SetToExtensibleStorage(stored);
        _ = element.AnyExtensibleStorage<ModelSpatialElement>();
    }
}
