// Revit API stand-in (host program): the regeneration option attribute read from external commands.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum RegenerationOption { Automatic = 0, Manual = 1 }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}
