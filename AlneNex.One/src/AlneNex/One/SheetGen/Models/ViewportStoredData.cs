/*
 * Extensible storage entity for viewports holding one GUID string, set through the convenience
 * constructor or left null by the parameterless one.
 */
using AlneNex.One.Commons.ExtensibleStorage;

namespace AlneNex.One.SheetGen.Models;
[Schema("82646460-EFA9-4770-B828-A2F259CF02FF", "SheetStoredData", Documentation = "Data to be stored in view ports.")]

public class ViewportStoredData() : IRevitEntity
{
    public ViewportStoredData(string guid) : this() => GUID = guid;

    [Field]
    public string GUID
    {
        get; set;
    }
}
