/*
 * Serializable profile template that stores the filter settings: chosen categories, parameters, a
 * single condition and value, filter sets and the selection type. Clone makes a deep copy by
 * writing the object to XML in memory and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.Commons.Profiles;

namespace AlneNex.One.OneFilter
{
    [Serializable]
    public class TemPlateInfo:ProfileTemplate
    {
        #region Constructor

        /// <summary>
        /// Only ParameterFilterType and SelectedParameters get defaults here. SelectedCategories,
        /// FilterSets and the other reference properties start null.
        /// </summary>
        public TemPlateInfo()
        {
            ParameterFilterType = ParameterFilterTypes.Instance;
            SelectedParameters = new List<string>();
        }

        #endregion

        #region Properties


        public string TypeSelection { get; set; }

        public List<long> SelectedCategories { get; set; }

        public List<string> SelectedParameters { get; set; }

        public ParameterFilterTypes ParameterFilterType { get; set; }

        public ParameterInfo ParameterFilter { get; set; }

        public string FilterConidtion { get; set; }

        public string FilterValue { get; set; }

        public List<FilterSet> FilterSets { get; set; }

        public SelectionTypes SelectionType { get; set; }

        /// <summary>The checked categories' ids, as the Rules &amp; Sets tab names them.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<long> Categories { get => SelectedCategories; set => SelectedCategories = value; }

        #endregion


        #region Methods

        /// <summary>
        /// The XmlSerializer round trip copies only the public read/write properties, so the
        /// returned instance shares no lists with this one.
        /// </summary>
        public override ProfileTemplate Clone()
        {
            var xmlSerializer = new XmlSerializer(typeof(TemPlateInfo));
            using var memoryStreamCopy = new MemoryStream();

            xmlSerializer.Serialize(memoryStreamCopy, this);
            // Rewinds to the start so Deserialize reads the XML just written rather than starting
            // at the stream's end.
            memoryStreamCopy.Seek(0, SeekOrigin.Begin);
            return (TemPlateInfo)xmlSerializer.Deserialize(memoryStreamCopy);


        }

        #endregion
    }


}
