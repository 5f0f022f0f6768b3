/*
 * Declares an empty static extension class that adds no methods.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions;

public static class UIViewExtensions
{
}
