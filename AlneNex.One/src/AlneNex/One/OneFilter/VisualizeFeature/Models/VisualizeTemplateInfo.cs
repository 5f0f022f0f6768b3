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
        /// Returns a copy of this profile with its own lists and colors, so edits made through the
        /// result do not change this profile.
        /// </summary>
        public override ProfileTemplate Clone()
        {
            var copy = (VisualizeTemplateInfo)MemberwiseClone();
            copy.SelectedCategories = SelectedCategories == null ? null : new List<long>(SelectedCategories);
            copy.Elements = Elements == null ? null : new List<long>(Elements);
            copy.Colors = Colors == null ? null : Colors.ConvertAll(c => c == null ? null : new GroupColor
            {
                CategoryName = c.CategoryName,
                CategoryId = c.CategoryId,
                ParameterType = c.ParameterType,
                ParameterValue = c.ParameterValue,
                DoubleValue = c.DoubleValue,
                FamilyName = c.FamilyName,
                TypeName = c.TypeName,
                Color = c.Color
            });
            return copy;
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
