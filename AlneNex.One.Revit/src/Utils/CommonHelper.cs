/*
 * Geometry options shared by the services: computing references is off, because only the shape
 * is read.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Utils;

public static class CommonHelper
{
    public static Options GetDisabledComputeReferencesOption() => new Options { ComputeReferences = false };
}
