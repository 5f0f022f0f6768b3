/*
 * Carries the inputs for building a sheet name or a sheet number from a list of selection
 * parameters. Each request also holds a default separator between fields and a flag for whether
 * separators are included. The number request adds a settable StartingNumberShift, while every
 * other value is fixed at construction.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Revit.Helpers;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.SheetGen.Models;

public class BuildNameRequest
{
    public BuildNameRequest(IList<SelectionParameter> parameters, string defaultFieldSeparator, bool includeSeparators)
    {
        Parameters = parameters;
        DefaultFieldSeparator = defaultFieldSeparator;
        IncludeSeparators = includeSeparators;
    }

    public IList<SelectionParameter> Parameters { get; }
    public string DefaultFieldSeparator { get; }
    public bool IncludeSeparators { get; }
}

public class BuildSheetNumberRequest
{
    public BuildSheetNumberRequest(IList<SelectionParameter> parameters, string defaultFieldSeparator, bool includeSeparators)
    {
        Parameters = parameters;
        DefaultFieldSeparator = defaultFieldSeparator;
        IncludeSeparators = includeSeparators;
    }

    public IList<SelectionParameter> Parameters { get; }
    public string DefaultFieldSeparator { get; }
    public bool IncludeSeparators { get; }
    /// <summary>
    /// Stays 0 unless set after construction, and it is the only mutable member of either request.
    /// </summary>
    public int StartingNumberShift { get; set; }
}
