/*
 * Accepts a view scale only when its text parses as a whole number from 1 to 24000. Otherwise it
 * returns an invalid result with a message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace AlneNex.One.Commons.ValidationRules
{
    public class ViewScaleValidationRule : ValidationRule
    {
        #region constractor

        /// <summary>
        /// Constractor
        /// </summary>
        public ViewScaleValidationRule()
        {

        }
        #endregion

        #region methods

        /// <summary>
        /// Validates the specified cell.
        /// </summary>
        /// <param name="value">The v.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <returns></returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Null becomes empty text so that ToString cannot throw; the parse that follows then
            // fails.
            if (value == null)
                value = "";

            // A failed parse leaves viewScale at 0, so the next check rejects text like "abc"
            // together with zero and negative numbers.
            int.TryParse(value.ToString(), out int viewScale);
            if (viewScale <= 0)
                return new ValidationResult(false, "Unable to parse given view scale to integer or it is equal to zero");

            // Example: 24000 passes, while 24001 is rejected here.
            if (viewScale > 24000)
                return new ValidationResult(false, $"The maximum acceptable value in Revit is {24000}");

            return ValidationResult.ValidResult;
        }
        #endregion
    }
}
