/*
 * Reads and writes a SpatialElementsSchema on a Revit element through extensible storage.
 * GetEntity tries the stored entity first, then the DTO form, and otherwise returns a new default
 * schema. SetEntity always writes the DTO, filled by EntityToDto.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.RoomPro.Models;

namespace AlneNex.One.QuickViews.Models.Dto
{
    [Schema("AEA830DF-2563-42AD-B317-EE053B12926D", "SpatialElementsSchemaDto")]
    public class SpatialElementsSchemaDto : BaseDto<SpatialElementsSchema>
    {
        public SpatialElementsSchemaDto()
        {

        }

        public static SpatialElementsSchema GetEntity(Element element)
        {
            var result = element.GetFromExtensibleStorage<SpatialElementsSchema>();
            if (result == null)
            {
                var dto = element.GetFromExtensibleStorage<SpatialElementsSchemaDto>();
                // The DTO is turned back into an entity with DeserializeToEntity; with no DTO
                // either, an empty schema is returned.
                result = dto == null ? new() : DeserializeToEntity(dto);
            }
            return result;
        }
        public static void SetEntity(Element element, SpatialElementsSchema settings)
        {
            var dto = new SpatialElementsSchemaDto();
            // EntityToDto copies the schema into the fresh DTO before it is stored.
            EntityToDto(dto, settings);
            element.SetToExtensibleStorage(dto);
            var successOperation = element.AnyExtensibleStorage<SpatialElementsSchema>();
        }
    }
}
