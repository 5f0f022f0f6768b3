/*
 * Small helpers the contains tab's view models call (written from those callers): a message box
 * shown over an owner window, the logging of a caught exception, an element's parameters, and
 * whether a category is the project information's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

internal static class ContainsExtensions
{
    /// <summary>
    /// Shows the message over the owner window (none: over the host). The width the callers pass is
    /// left to the message box.
    /// </summary>
    internal static MessageBoxResult CueMessageBox(this string message, Window owner, double width) =>
        owner is null ? MessageBox.Show(message) : MessageBox.Show(owner, message);

    internal static MessageBoxResult CueMessageBox(this string message, double width) => message.CueMessageBox(null, width);

    internal static void CatchBlock(this Exception ex) => GeneralFunction.GetService<ICustomLogger>()?.Log(ex);

    /// <summary>
    /// Every parameter of the element, read-only ones too (ordered: in the properties palette's order).
    /// </summary>
    internal static IEnumerable<Parameter> GetAllParameters(this Element element, bool ordered) =>
        ordered ? element.GetOrderedParameters() : element.Parameters.Cast<Parameter>();

    internal static bool IsProjectInfo(this Category category) => category.Id.Value == (long)BuiltInCategory.OST_ProjectInformation;
}
