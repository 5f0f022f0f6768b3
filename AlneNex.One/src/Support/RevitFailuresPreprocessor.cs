using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Exceptions;

namespace Support
{
    internal partial class RevitFailuresPreprocessor : IFailuresPreprocessor
    {

    }
}
