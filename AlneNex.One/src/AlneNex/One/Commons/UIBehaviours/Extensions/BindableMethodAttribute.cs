/*
 * Marks a view-model method that the view calls through a command. The name is the key the view
 * binds to; without one, the method's own name is used.
 */
using System;

namespace AlneNex.One.UIBehaviours.Extensions
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class BindableMethodAttribute : Attribute
    {
        public BindableMethodAttribute()
        {
        }

        public BindableMethodAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
