/*
 * Returns a parameter's value as text for a sheet, given its Revit element and parameter list.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface ISheetParameterValueProvider
{
    string GetValue(ISheetModel sheet, Element el, SelectionParameter parameter, List<Parameter> rvtParameters);
}
