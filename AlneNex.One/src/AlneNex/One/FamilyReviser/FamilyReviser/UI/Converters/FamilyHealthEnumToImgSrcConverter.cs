/*
 * Turns a FamilyHealthStatus value into a relative image path string for a one-way WPF binding, so
 * each component can show a status icon. Valid maps to the valid icon, Warning to the warning icon
 * and Invalid to the error icon, and any other value falls back to the valid icon. ConvertBack
 * never converts and leaves the bound source unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AlneNex.One.FamilyReviser.FamilyReviser.Enums;

namespace AlneNex.One.FamilyReviser.FamilyReviser.UI.Converters
{
    /// <summary>
    /// Converts FamilyHealthStatus enum values to their corresponding image URIs.
    /// </summary>
    public class FamilyHealthEnumToImgSrcConverter : IValueConverter
    {
        /// <summary>
        /// These static fields are not read or assigned anywhere in this class; the paths are
        /// written as literals inside Convert.
        /// </summary>
        private static string FAMILY_VALID_IMG_SRC;
        private static string FAMILY_WARN_IMG_SRC;
        private static string FAMILY_ERROR_IMG_SRC;

        /// <summary>
        /// Converts a FamilyHealthStatus enum value to its corresponding image URI.
        /// </summary>
        /// <param name="value">The FamilyHealthStatus enum value to convert.</param>
        /// <param name="targetType">The type of the target property, as a type reference.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A string representing the image URI corresponding to the FamilyHealthStatus value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starting from the valid icon means any value that matches none of the three cases
            // still produces a usable path, not null.
            string iconUri = "../../../Resources/Images/Status/Valid.png"; // Default to Valid status icon

            // Map FamilyHealthStatus to corresponding image URI
            switch ((FamilyHealthStatus)value)
            {
                case FamilyHealthStatus.Valid:
                    iconUri = "../../../Resources/Images/Status/Valid.png";
                    break;
                case FamilyHealthStatus.Warning:
                    iconUri = "../../../Resources/Images/Status/warning.png";
                    break;
                case FamilyHealthStatus.Invalid:
                    iconUri = "../../../Resources/Images/Status/Error.png";
                    break;
            }

            // The result is the path string itself, not a loaded image; turning it into an image
            // is left to the binding target.
            return iconUri; // Return the corresponding image URI
        }

        /// <summary>
        /// Converts a string value back to a FamilyHealthStatus enum value.
        /// This method does not perform any conversion and simply returns Binding.DoNothing.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Returns Binding.DoNothing as this conversion is not implemented.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing tells WPF to leave the source property untouched, so edits on the
            // target never flow back to the status.
            return Binding.DoNothing;
        }
    }

}
