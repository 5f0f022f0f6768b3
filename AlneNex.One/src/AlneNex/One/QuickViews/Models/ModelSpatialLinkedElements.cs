/*
 * Maps a unique id string to spatial element data, held as a list of pairs so the single stored
 * field can serialize it. Lookups scan the list in order and return the first match.
 */
using AlneNex.One.Commons.ExtensibleStorage;
using AlneNex.RoomPro.Models;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.QuickViews.Models;

public class ModelSpatialLinkedElements : IRevitEntity
{
    [Field]
    public List<SpatialElementPair> ModelSpatialLinkedElementsData
    {
        get; set;
    } = [];
    internal ModelSpatialElement? GetModelSpatialElement(string uniqueGuid)
    {
        var data = ModelSpatialLinkedElementsData.FirstOrDefault(x => x.Key == uniqueGuid);
        return data is null ? null : data.Value;
    }

    internal void AddModelSpatialElementData(string uniqueGuid, ModelSpatialElement modelSpatialElement)
    {
        // An existing key is replaced at its position rather than appended, so each key appears at
        // most once when added through here.
        var itemIndex = ModelSpatialLinkedElementsData.FindIndex(x => x.Key == uniqueGuid);
        if (itemIndex >= 0)
        {
            ModelSpatialLinkedElementsData[itemIndex] = new(uniqueGuid, modelSpatialElement);
        }
        else
        {
            ModelSpatialLinkedElementsData.Add(new(uniqueGuid, modelSpatialElement));
        }
    }
}
