/*
 * Reads and writes callout user settings on a model element, storing them as an XML-wrapped
 * entity.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.RoomPro.Models;
using Support;

namespace AlneNex.One.QuickViews.Models.Dto;

[Schema("C0E530D0-ED8C-447D-9494-E84C225BDB9B", "CalloutUserSettingsDto")]
public class CalloutUserSettingsDto : BaseDto<CalloutUserSettings>
{
    public CalloutUserSettingsDto() { }
    public static CalloutUserSettings GetEntity(Element element)
    {
        var entity = element.GetFromExtensibleStorage<CalloutUserSettings>();
        // Tries a typed CalloutUserSettings entity first, then this wrapper's XML, then the
        // holder's shared Settings when neither is stored.
        entity ??= element.GetFromExtensibleStorage<CalloutUserSettingsDto>() is CalloutUserSettingsDto stored ? stored.GetAsInstance()! : CalloutUserSettingsHolder.Settings;
        return entity;
    }
    public static void SetEntity(Element element, CalloutUserSettings settings)
    {
        var stored = new CalloutUserSettingsDto();
        stored.SetAsString(settings);
        // Only the wrapper is written, so a typed entity already on the element still wins on the
        // next read.
        _ = element.SetToExtensibleStorage(stored);
        _ = element.AnyExtensibleStorage<CalloutUserSettings>();
    }
}
