/*
 * Supplies report texts: column headings such as Family Name and Element Id, label lines, and
 * error and warning messages about profiles, spatial elements, zones and parameters. Every
 * property is a static getter that passes a fixed key and an English default text straight to
 * ResourceWithDefault.GetTextOrDefault, with no caching. Keys use Common-, OF- and Report- prefixes, and these do not follow
 * the property names. Default texts with {0} or {1} need string.Format, with arguments in
 * placeholder order.
 */
using System;
using System.Linq;
using App.Metadata;

namespace AlneNex.One.LanguageDictionary
{
  /// <summary>
  /// Some names repeat members of LangDictQV with a different meaning. Status here is a column
  /// heading, but there it is a count line with two placeholders. ErrorMessage here is a heading,
  /// but there it is a range warning.
  /// </summary>
  public static  class LangDictReport
    {
        /// <summary>
        /// Plural heading under a Common- key, separate from the singular ErrorMessage column
        /// heading below.
        /// </summary>
        public static string ErrorMessages
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Common-ErrorMessages", "Error Messages");
            }
        }


        /// <summary>
        /// The profile-not-found messages each take one value in {0}, except
        /// ProfileParameterNotFound, which takes two.
        /// </summary>
        public static string ProfileCategoryNotFound
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ProfileCategoryNotFound", "{0} category that is saved in the loaded profile doesn't exist in the model.");
            }
        }

        /// <summary>
        /// {0} is the parameter name, quoted in the text, and {1} is its type. For example, "Width"
        /// and "Length" give "'Width' parameter of type Length that is saved in the loaded profile
        /// doesn't exist in the model."
        /// </summary>
        public static string ProfileParameterNotFound
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ProfileParameterNotFound", "'{0}' parameter of type {1} that is saved in the loaded profile doesn't exist in the model.");
            }
        }

        public static string ProfileViewNotFound
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ProfileViewNotFound", "{0} view that is saved in the loaded profile doesn't exist in the model.");
            }
        }

        public static string ProfileVisualizationGoupNotFound
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ProfileVisualizationGoupNotFound", "Visualization group {0} that is saved in the loaded profile doesn't exist in the model.");
            }
        }

        public static string ProfileElementNotFound
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ProfileElementNotFound", "Element with Id {0} that is saved in the loaded profile doesn't exist in the model.");
            }
        }

        /// <summary>
        /// {0} takes the category name, placed before the word "Category".
        /// </summary>
        public static string CategoryVisualizeIssue
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-CategoryVisualizeIssue", "{0} Category can't be visualized");
            }
        }

        /// <summary>
        /// ReportSelectionMode and ReportViewName are "label: value" lines, each with one
        /// placeholder for the value.
        /// </summary>
        public static string ReportSelectionMode
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ReportSelectionMode", "Selection Mode: {0}");
            }
        }

        public static string ReportViewName
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ReportViewName", "View Name: {0}");
            }
        }

        /// <summary>
        /// Plain column headings from here down to Color, with no placeholders.
        /// </summary>
        public static string FamilyName
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-FamilyName", "Family Name");
            }
        }

        public static string CategoryName
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-CategoryName", "Category Name");
            }
        }

        public static string TypeName
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-TypeName", "Type Name");
            }
        }

        public static string InsideElement
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-InsideElement", "Inside Element");
            }
        }

        public static string Count
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-Count", "Count");
            }
        }

        public static string ElementId
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ElementId", "Element Id");
            }
        }

        public static string Status
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-Status", "Status");
            }
        }

        public static string ElementName
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ElementName", "Element Name");
            }
        }

        public static string ErrorMessage
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ErrorMessage", "Error Message");
            }
        }

        public static string ParameterValue
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ParameterValue", "Parameter Value");
            }
        }

        public static string Color
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-Color", "Color");
            }
        }

        /// <summary>
        /// SpatialElementNotProperlyEnclosed, UnableTogetAreaPlan,
        /// SpatialElementNotHaveBoundingBox, MassInstanceNotHaveBoundingBox and ZoneNotHaveSpaces
        /// are complete sentences with no values.
        /// </summary>
        public static string SpatialElementNotProperlyEnclosed
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-SpatialElementNotProperlyEnclosed", "Spatial Element is not in a properly enclosed region.");
            }
        }

        public static string UnableTogetAreaPlan
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-UnableTogetAreaPlan", "Can't get the Area Plan associated with Area element.");
            }
        }

        public static string SpatialElementNotHaveBoundingBox
            {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-SpatialElementNotHaveBoundingBox", "Spatial Elements doesn't have a valid bounding box.");
            }
        }

        public static string MassInstanceNotHaveBoundingBox
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-MassInstanceNotHaveBoundingBox", "Mass instance doesn't have a valid bounding box and have been skipped.");
            }
        }

        public static string ZoneNotHaveSpaces
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ZoneNotHaveSpaces", "Zone does not have spaces.");
            }
        }

        /// <summary>
        /// {0} takes the zone, so the line names the zone that contains the badly enclosed space.
        /// </summary>
        public static string ZoneNotProperlyEnclosed
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-ZoneNotProperlyEnclosed", "Space in Zone {0} is not in a properly enclosed region.");
            }
        }

        /// <summary>
        /// {0} takes what holds the space, and the line reads "Space in {0}". For example, "Zone A"
        /// gives "Space in Zone A does not have valid bounding box."
        /// </summary>
        public static string SpaceNotHaveBoundingBox
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-SpaceNotHaveBoundingBox", "Space in {0} does not have valid bounding box.");
            }
        }

        /// <summary>
        /// GroupElementEditWarning and StackedWallEditWarning explain why a parameter was not set.
        /// They take no values.
        /// </summary>
        public static string GroupElementEditWarning
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-GroupElementEditWarning", "Can't set parameters of a grouped element before ungrouping.");
            }
        }
        public static string StackedWallEditWarning
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("OF-StackedWallEditWarning", "Parameters of a stacked wall members are read-only.");
            }
        }


        /// <summary>
        /// {0} is the parameter and {1} the profile. For example, "Width" and "Default" give
        /// "Parameter 'Width' from profile 'Default' doesn't exist in the model."
        /// </summary>
        public static string ParameterNotFoundInProfile
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ParameterNotFoundInProfile", "Parameter '{0}' from profile '{1}' doesn't exist in the model.");
            }
        }

        /// <summary>
        /// ParameterName and ParameterType are plain column headings.
        /// </summary>
        public static string ParameterName
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ParameterName", "Parameter Name");
            }
        }

        public static string ParameterType
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ParameterType", "Parameter Type");
            }
        }

        /// <summary>
        /// ParameterNotFound, ParameterIsReadOnly and ProjectInfoParameter each take one value in
        /// {0}, and it sits right before the closing period.
        /// </summary>
        public static string ParameterNotFound
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ParameterNotFound", "Parameter not found: {0}.");
            }
        }

        public static string ParameterIsReadOnly
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ParameterIsReadOnly", "Parameter {0} is readonly.");
            }
        }

        public static string ProjectInfoParameter
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ProjectInfoParameter", "Project Information Parameters are not supported: {0}.");
            }
        }

        /// <summary>
        /// SheetNumber, SheetName, ViewType and Action are plain column headings with no
        /// placeholders.
        /// </summary>
        public static string SheetNumber
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-SheetNumber", "Sheet Number");
            }
        }

        public static string SheetName
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-SheetName", "Sheet Name");
            }
        }

        public static string ViewType
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-ViewType", "View Type");
            }
        }

        public static string Action
        {
            get
            {
                return ResourceWithDefault.GetTextOrDefault("Report-Action", "Action");
            }
        }
    }
}
