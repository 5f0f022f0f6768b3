/*
 * Serializable profile recording the view, element option, categories, element ids, chosen
 * parameter and per-group colors, so a visualization can be saved and restored.
 */
using System;
using System.Collections.Generic;
using AlneNex.One.Commons.Profiles;

namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    [Serializable]
    public class VisualizeTemplateInfo : ProfileTemplate
    {
        public VisualizeTemplateInfo()
        {
        }

        public long ViewId { get; set; }
        public string ViewName { get; set; }
        public int ElementsOption { get; set; }
        public List<long> SelectedCategories { get; set; }
        public List<long> Elements { get; set; }
        public string SelectedParameter { get; set; }
        public List<GroupColor> Colors { get; set; }

        /// <summary>
        /// Returns this same instance rather than a copy, so any edit made through the result also
        /// changes this profile.
        /// </summary>
        public override ProfileTemplate Clone()
        {
            return this;
        }
    }

    /// <summary>
    /// One saved group color, keyed by the same category id, value, family and type that
    /// ElementsCollection uses for equality.
    /// </summary>
    [Serializable]
    public class GroupColor
    {
        public GroupColor() { }
        public string CategoryName { get; set; }
        public long CategoryId { get; set; }
        public Autodesk.Revit.DB.StorageType ParameterType { get; set; }
        public string ParameterValue { get; set; }
        public double DoubleValue { get; set; }
        public string FamilyName { get; set; }
        public string TypeName { get; set; }

        public System.Windows.Media.Color Color { get; set; }
    }
}
