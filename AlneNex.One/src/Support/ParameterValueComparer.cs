/*
 * A non-generic comparer that orders Instance objects by their TransposingItem's Value. A missing
 * item or null value counts as empty text and so sorts before any non-empty value. Non-Instance
 * arguments make the casts throw.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models;
using System.Collections;

namespace Support
{
    internal sealed class ParameterValueComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            Instance item = (Instance)x;
            Instance item2 = (Instance)y;
            ParameterInfo parameterInfo = item.SelectedParameter;
            string text = ((parameterInfo != null) ? parameterInfo.Value : null) ?? "";
            ParameterInfo parameterInfo2 = item2.SelectedParameter;
            return string.Compare(text, ((parameterInfo2 != null) ? parameterInfo2.Value : null) ?? "");
        }
    }
}
