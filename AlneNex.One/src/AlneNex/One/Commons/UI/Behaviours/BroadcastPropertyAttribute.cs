/*
 * Marks a row view model's property whose edited value DataGridMultiSelectionPropertyBroadcastBehavior
 * copies to the other selected rows.
 */
using System;

namespace AlneNex.One.Commons.UI.Behaviours
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class BroadcastPropertyAttribute : Attribute
    {
    }
}
