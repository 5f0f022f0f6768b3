/*
 * Saved profile for the levels feature: a view id and name, an elements option, chosen category
 * ids, element ids and filter sets.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using AlneNex.One.Commons.Profiles;

namespace AlneNex.One.OneFilter.LevelsFeature.Model;

[Serializable]
public class LevelControlTemplateInfo : ProfileTemplate
{
    public int ViewId { get; set; }

    public string ViewName { get; set; }

    public int ElementsOption { get; set; }

    public List<long> SelectedCategories { get; set; }

    public List<int> Elements { get; set; }

    public List<FilterScheme> FilterSets { get; set; }

    public override ProfileTemplate Clone()
    {
        // Makes a deep copy by writing this object to XML in memory and reading it back, so nested
        // lists come back as new instances; members XmlSerializer skips are not carried over.
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(LevelControlTemplateInfo));
        MemoryStream memoryStream = new MemoryStream();
        xmlSerializer.Serialize(memoryStream, this);
        // Rewinds to the start, or Deserialize would begin reading at the end of the stream.
        memoryStream.Position = 0L;
        return (ProfileTemplate)xmlSerializer.Deserialize(memoryStream);
    }
}
