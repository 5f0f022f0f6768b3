/*
 * Mutable pair tying a unique id string to spatial element data; the empty constructor lets XML
 * serialization rebuild it.
 */
using AlneNex.RoomPro.Models;

namespace AlneNex.One.QuickViews.Models;

public class SpatialElementPair
{
    public SpatialElementPair() { }
    public SpatialElementPair(string key, ModelSpatialElement value)
    {
        Key = key;
        Value = value;
    }
    public string? Key { get; set; }
    public ModelSpatialElement? Value { get; set; }
}
