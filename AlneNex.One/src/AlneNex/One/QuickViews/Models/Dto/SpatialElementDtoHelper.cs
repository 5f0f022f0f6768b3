/*
 * Stores and loads a ModelSpatialElement in extensible storage, choosing where by whether it is a
 * room. Rooms are keyed by a GUID from their element and kept in the data storage given by
 * UsefulHelper.AvailableRevitDataStorage, while other spatial elements are stored on their own
 * Revit element.
 */
using AlneNex.One.Commons;
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.RoomPro.Models;

namespace AlneNex.One.QuickViews.Models.Dto
{
    public static class SpatialElementDtoHelper
    {
        public static void SetEntity(ModelSpatialElement modelSpatialElement)
        {
            // Rooms go into the separate data storage under their GUID, not onto the element.
            if (modelSpatialElement.IsRoom)
            {
                modelSpatialElement.GetGuidFromElement().SetToExtensibleStorage(
                    modelSpatialElement,
                    UsefulHelper.AvailableRevitDataStorage(modelSpatialElement.Element)
                );
                // Returning here keeps a room from also being written onto its element.
                return;
            }
            modelSpatialElement.Element.SetToExtensibleStorage(modelSpatialElement);
        }

        public static ModelSpatialElement GetEntity(ModelSpatialElement modelSpatialElement)
        {
            // Uses the same room test as SetEntity, so it reads from wherever that method wrote.
            return modelSpatialElement.IsRoom
                ? modelSpatialElement.GetGuidFromElement().GetFromExtensibleStorage<ModelSpatialElement>(
                    UsefulHelper.AvailableRevitDataStorage(modelSpatialElement.Element)
            )
            : modelSpatialElement.Element.GetFromExtensibleStorage<ModelSpatialElement>();
        }
    }
}
