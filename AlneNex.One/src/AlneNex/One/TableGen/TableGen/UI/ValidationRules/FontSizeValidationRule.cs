/*
 * Checks font size input from WPF bindings and accepts only sizes above zero. A string value is
 * parsed as a double, and any other value is cast to double, with null counted as zero.
 * Non-numeric, negative and zero sizes each get their own error message from TableGenStrings. For
 * example, "abc" gives the numeric error, "-2" the negative error, "0" the zero error, and "12"
 * passes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Globalization;
using System.Windows.Controls;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Internationalized;
using System.Globalization;

namespace AlneNex.One.TableGen.TableGen.UI.ValidationRules
{
    public class FontSizeValidationRule : ValidationRule
    {
        public FontSizeValidationRule() { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var doc = GeneralFunction.GetService<DocumentContext>().Document;

            double fontSize = 0;
            string strValue = value as string;

            if (strValue != null)
            {
                // Double.TryParse without a culture argument uses the current culture, so the
                // decimal separator depends on the user's locale rather than the cultureInfo
                // passed in.
                if (!Double.TryParse(strValue, out fontSize))
                {
                    return new ValidationResult(false, TableGenStrings.ErrorFontSizeMustBeNumeric);
                }
            }
            else
            {
                // A value that is not a string must be a boxed double for this cast to succeed.
                fontSize = value == null ? 0 : (double)value;
            }

            if (fontSize < 0)
            {
                return new ValidationResult(false, TableGenStrings.ErrorFontSizeCanNotBeNegative);
            }
            else if (fontSize == 0)
            {
                return new ValidationResult(false, TableGenStrings.ErrorFontSizeCanNotBeZero);
            }

            return new ValidationResult(true, null);
        }
    }
}
