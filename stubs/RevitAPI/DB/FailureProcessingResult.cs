// Revit API stand-in (host program): what failure handling decided.
namespace Autodesk.Revit.DB
{
    public enum FailureProcessingResult { Continue = 0, ProceedWithRollBack = 1, ProceedWithCommit = 2, WaitForUserInput = 3 }
}
