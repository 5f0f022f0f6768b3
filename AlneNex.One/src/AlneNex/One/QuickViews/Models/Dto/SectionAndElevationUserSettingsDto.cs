/*
 * Reads and writes a SectionAndElevationUserSettings object in a Revit element's extensible
 * storage. Reading tries the entity stored directly first, then the DTO wrapper, and otherwise
 * returns a new default instance. Writing always goes through the DTO, whose string property
 * SetAsString fills from the settings.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.RoomPro.Models;

namespace AlneNex.One.QuickViews.Models.Dto
{
    [Schema("4697BAF3-4B2C-4912-8450-1DB1A19A3976", "SectionAndElevationUserSettingsDto")]
    public class SectionAndElevationUserSettingsDto : BaseDto<SectionAndElevationUserSettings>
    {
        public SectionAndElevationUserSettingsDto()
        {

        }

        /// <summary>
        /// Include: <see cref="AlneNex.RoomPro.Models.SectionAndElevationUserSettings"/>
        /// </summary>
        public string SectionAndElevationUserSettings { get; set; }
        public static SectionAndElevationUserSettings GetEntity(Element element)
        {
            var result = element.GetFromExtensibleStorage<SectionAndElevationUserSettings>();
            if (result == null)
            {
                // Fallback for elements whose settings were saved as the DTO rather than as the
                // entity itself.
                var dto = element.GetFromExtensibleStorage<SectionAndElevationUserSettingsDto>();
                // When nothing is stored in either form, an empty settings object is returned.
                result = dto == null ? new() : dto.GetAsInstance();
            }
            return result;
        }
        public static void SetEntity(Element element, SectionAndElevationUserSettings settings)
        {
            var dto = new SectionAndElevationUserSettingsDto();
            // The DTO, not the entity, is what gets written, so later reads reach it through the
            // fallback branch.
            dto.SetAsString(settings);
            element.SetToExtensibleStorage(dto);
            var successOperation = element.AnyExtensibleStorage<SectionAndElevationUserSettings>();
        }
    }
}
