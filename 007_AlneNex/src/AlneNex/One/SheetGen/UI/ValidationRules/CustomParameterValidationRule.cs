/*
 * Declares a validation rule that adds no members of its own.
 */
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.UI.ValidationRules;

public class CustomParameterValidationRule : ValidationRule
{
}
