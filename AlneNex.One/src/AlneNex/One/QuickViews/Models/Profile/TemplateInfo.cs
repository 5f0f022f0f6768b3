/*
 * Profile template recording element and room choices, whether callout and section or elevation
 * views are wanted, and their settings.
 */
using AlneNex.One.Commons.Profiles;

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace AlneNex.One.QuickViews.Models.Profile;

[Serializable]
public class TemplateInfo : ProfileTemplate
{
    public int ElementsOption { get; set; }
    public bool CallOutViews { get; set; }
    public bool SectionElevationViews { get; set; }
    public List<long> RoomId { get; set; }
    public CallOutInfo CallOutInfo { get; set; }
    public SectionElevationInfo SectionElevationInfo { get; set; }

    public override ProfileTemplate Clone()
    {
        // Makes a deep copy by XML round trip: only public read-write members are carried over,
        // and lists and nested objects come back as new instances.
        var xmlSerializer = new XmlSerializer(typeof(TemplateInfo));
        var memoryStream = new MemoryStream();
        xmlSerializer.Serialize(memoryStream, this);
        memoryStream.Position = 0;
        return (TemplateInfo)xmlSerializer.Deserialize(memoryStream);
    }
}
