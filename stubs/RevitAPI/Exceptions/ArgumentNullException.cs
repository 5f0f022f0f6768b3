// Revit API stand-in (host program): a null argument.
namespace Autodesk.Revit.Exceptions
{
    public class ArgumentNullException : ArgumentException
    {
        public ArgumentNullException() { }
        public ArgumentNullException(string paramName) : base("The argument cannot be null.", paramName) { }
    }
}
