/*
 * Base for stored entities that keep one object of type T as XML text in a single string field;
 * SetAsString and GetAsInstance convert between the object and the text.
 */
using AlneNex.One.Commons.ExtensibleStorage;

using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace AlneNex.One.QuickViews.Models.Dto;

public abstract class BaseDto<T> : IRevitEntity where T : class
{
    protected BaseDto()
    {
    }
    protected string SerializeObject(T obj)
    {
        var xmlSerializer = new XmlSerializer(typeof(T));
        var memoryStream = new MemoryStream();
        try
        {
            xmlSerializer.Serialize(memoryStream, obj);
            // The text is the serializer's output decoded as UTF-8, and DeserializeObject encodes
            // it back to bytes the same way.
            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }
        finally
        {
            memoryStream?.Dispose();
        }
    }

    protected T DeserializeObject(string xml)
    {
        var xmlSerializer = new XmlSerializer(typeof(T));
        var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml));
        try
        {
            return (T)xmlSerializer.Deserialize(memoryStream)!;
        }
        finally
        {
            memoryStream?.Dispose();
        }
    }

    [Field]
    public string? EntityData { get; set; }
    public void SetAsString(T settings)
    {
        EntityData = SerializeObject(settings);
    }

    /// <summary>
    /// EntityData must already hold XML, for example from SetAsString; malformed text makes the
    /// serializer throw.
    /// </summary>
    public T? GetAsInstance()
    {
        return DeserializeObject(EntityData!);
    }
}
