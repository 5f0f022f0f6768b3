/*
 * Marker attribute with no members, allowed once per property and inherited by overriding
 * properties.
 */
using System;

namespace AlneNex.One.Commons.UI.Behaviours
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class BroadcastOnMultiSelectAttribute : Attribute
    {
    }
}
