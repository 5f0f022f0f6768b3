/*
 * Classifies where a parameter comes from and reads parameter values as text for comparison,
 * either from a project element or from a family type through the active family's manager.
 */
using System;
using Autodesk.Revit.DB;
using AlneNex.One.OneParameter.Core;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.Helpers;
using AlneNex.One.OneParameter.ViewModel;
using Support;

namespace AlneNex.One.OneParameter.Extensions;

public static class ParameterExtensions
{
    public static ParameterDefinition ExportDefinition(this Parameter p)
    {
        return new ParameterDefinition(p);
    }

    /// <summary>
    /// An internal definition with an id below -1 counts as built-in. An id of -1, or any other
    /// definition, falls through to the binding check, which together with IsShared picks project
    /// or family, shared or not.
    /// </summary>
    public static Source GetSource(this Parameter p)
    {
        if (p.Definition is InternalDefinition internalDefinition
            && internalDefinition.Id.Value < -1L)
        {
            return Source.BuiltIn;
        }

        var isShared = p.IsShared;
        if (IsProjectParameter(p))
        {
            return !isShared ? Source.Project : Source.SharedProject;
        }
        else
        {
            return !isShared ? Source.Family : Source.SharedFamily;
        }
    }
    public static Source GetSource(this FamilyParameter p)
    {
        return Source.Family;
    }
    /// <summary>
    /// Always false in a family document; in a project the definition must be in the document's
    /// ParameterBindings.
    /// </summary>
    private static bool IsProjectParameter(this Parameter p)
    {
        if (PluginContext2.IsFamilyDocument) return false;
        var map = p.Element.Document.ParameterBindings;
        return map?.Contains(p.Definition) == true;
    }

    /// <summary>
    /// An unresolved parameter or a null type yields an empty string. Double values are rounded to
    /// five places and printed with the current culture, so 1.234567 gives 1.23457 and a missing
    /// value gives 0. Other storage types use the formatted value string.
    /// </summary>
    public static string GetStringValue(this FamilyType type, ParameterDefinition def)
    {
        var p = ParameterHelper.FindFamilyParameter(def);
        if (type == null) return string.Empty;
        if (p == null) return string.Empty;

        if (p.StorageType == StorageType.Double)
        {
            var doubleVal = Math.Round(type.AsDouble(p) ?? 0, 5);
            return doubleVal.ToString();
        }

        return type.AsValueString(p);
    }

    /// <summary>
    /// Number-valued definitions are read with AsDouble, so the text is in internal units rounded
    /// to five places; other definitions use the formatted value string.
    /// </summary>
    public static string GetStringValue(this Parameter p, ParameterDefinition def)
    {
        if (p == null) return string.Empty;
        if (def.ValueType == Enums.ValueType.Number)
        {
            var doubleVal = Math.Round(p.AsDouble(), 5);
            return doubleVal.ToString();
        }

        return p.AsValueString();
    }
}
