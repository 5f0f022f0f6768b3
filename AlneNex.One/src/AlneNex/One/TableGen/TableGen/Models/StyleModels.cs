/*
 * Holds style creation report rows and a saved style-mapping profile. StyleCreationReport rows
 * start in the Success state. StyleMappingProfileTemplate keeps a StyleMappingDto as a compact
 * JSON string in ProfileJson, and ToStyleMappingProfile rebuilds the dto from that string. Clone
 * makes an independent copy through an XML serialization round trip of the runtime type.
 */
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Profiles;
using AlneNex.One.TGDatabaseLayer.StyleMapping;
using Newtonsoft.Json;
using System.IO;
using System.Xml.Serialization;


namespace AlneNex.One.TableGen.TableGen.Models
{
    public class StyleCreationReport : Report
    {
        #region Properties

        [Commons.Attributes.ReportAttribute(
            displayName: "TG-StyleType",
            width: 120,
            unitType: DataGridLengthUnitType.Pixel)]
        public string StyleType { get; set; }

        [Commons.Attributes.ReportAttribute(
            displayName: "TG-StyleName",
            unitType: DataGridLengthUnitType.Star,
            width: 1)]
        public string StyleName { get; set; }

        [Commons.Attributes.ReportAttribute(displayName: "TG-Status", width: 100, unitType: DataGridLengthUnitType.Pixel)]
        public string Status { get; set; }
        #endregion Properties

        public StyleCreationReport()
        {
            // Every row starts as Success, so callers only change ReportState to record other
            // outcomes.
            ReportState = Commons.Enums.ReportStates.Successful;
        }
    }

    [System.Serializable]
    public class StyleMappingProfileTemplate : ProfileTemplate
    {
        #region Properties

        public string ProfileJson { get; set; }
        #endregion Properties

        #region Constructors

        public StyleMappingProfileTemplate()
        {
        }

        public StyleMappingProfileTemplate(StyleMappingDto profile)
        {
            // Formatting.None writes the dto as single-line JSON with no indentation.
            ProfileJson = JsonConvert.SerializeObject(profile, Formatting.None);
        }
        #endregion Constructors

        #region Methodes

        public StyleMappingDto ToStyleMappingProfile()
        {
            // A blank ProfileJson, or one that makes JsonConvert throw, gives a new empty
            // StyleMappingDto instead of an exception.
            if (string.IsNullOrWhiteSpace(ProfileJson))
            {
                return new StyleMappingDto();
            }
            try
            {
                return JsonConvert.DeserializeObject<StyleMappingDto>(ProfileJson);
            }
            catch
            {
                return new StyleMappingDto();
            }
        }

        public override ProfileTemplate Clone()
        {
            // XmlSerializer copies public read/write members, including ProfileJson. The stream is
            // rewound to its start before Deserialize, which would otherwise read from the end and
            // find nothing.
            var serializer = new XmlSerializer(GetType());
            var memoryStream = new MemoryStream();
            serializer.Serialize(memoryStream, this);
            memoryStream.Seek(0, SeekOrigin.Begin);
            return ((StyleMappingProfileTemplate)serializer.Deserialize(memoryStream));
        }
        #endregion Methodes
    }
}
