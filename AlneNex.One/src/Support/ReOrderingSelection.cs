/*
 * Picking in the model for the reordering tool, and the detail-number rule of viewports. The
 * selection filters let the user click only the elements an ordering works on; ReferenceSelectors
 * lets the user pick elements of one class, such as the detail lines an ordering follows. A
 * viewport's detail number must be unique on its sheet: GroupRules finds the viewport that already
 * holds a number and, once the user agrees, swaps the two numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core.Models;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;
using ParameterInfo = AlneNex.One.ReOrdering.Core.Models.ParameterInfo;

namespace Support;

internal static class ElementSelectionFilters
{
    /// <summary>
    /// Lets only the elements with the given ids be picked.
    /// </summary>
    internal static ISelectionFilter FromIds(ICollection<ElementId> ids) =>
        new PredicateSelectionFilter(element => ids.Contains(element.Id));

    internal static ISelectionFilter OfType<T>() where T : Element =>
        new PredicateSelectionFilter(element => element is T);

    internal class PredicateSelectionFilter : ISelectionFilter
    {
        private readonly Predicate<Element> _predicate;

        internal PredicateSelectionFilter(Predicate<Element> predicate)
        {
            _predicate = predicate;
        }

        public bool AllowElement(Element elem) => elem != null && _predicate(elem);

        public bool AllowReference(Reference reference, XYZ position) => false;
    }
}

internal static class ReferenceSelectors
{
    /// <summary>
    /// Lets the user pick elements of type T in the active document and gives their ids in the
    /// order picked. Cancelling the pick throws the host's OperationCanceledException.
    /// </summary>
    internal static List<ElementId> SelectElementIds<T>() where T : Element
    {
        return AppState.ActiveUIDocument.Selection
            .PickObjects(ObjectType.Element, ElementSelectionFilters.OfType<T>())
            .Select(reference => reference.ElementId)
            .ToList();
    }

    internal static List<ElementId> GetElementsIds<T>() where T : Element => SelectElementIds<T>();
}

internal static class GroupRules
{
    /// <summary>
    /// Whether the parameter is a viewport's detail number.
    /// </summary>
    internal static bool IsSheetParameter(ParameterInfo parameter) =>
        parameter?.Definition is InternalDefinition definition && definition.BuiltInParameter == BuiltInParameter.VIEWPORT_DETAIL_NUMBER;

    /// <summary>
    /// Whether another viewport on the viewport's sheet already has the detail number value.
    /// </summary>
    internal static bool HasConflict(Document document, Viewport viewport, string value, List<Instance> instances, out string error)
    {
        var holder = FindHolder(document, viewport, value);
        error = holder is null ? null : $"{LangDictRO.ViewportDetailNumberConflictMessage} ({value})";
        return holder is not null;
    }

    internal static bool Confirm(Window owner, IEnumerable<string> messages) =>
        ShowMessage.Show(string.Join(Environment.NewLine, messages), owner, MessageBoxButtons.YesNo);

    /// <summary>
    /// Gives the viewport the value and the viewport that held it the viewport's old number, in
    /// one transaction. The holder's row takes its new number as well.
    /// </summary>
    internal static bool ApplyOnSheet(Document document, Viewport viewport, Instance instance, string value, List<Instance> instances,
        string transactionName, (string TotalValue, string Multiplier, string Prefix, string Suffix) numbering)
    {
        var holder = FindHolder(document, viewport, value);
        var own = DetailNumber(viewport);
        if (holder is null || own is null) return false;

        using var transaction = new Transaction(document, transactionName);
        transaction.Start();
        // A detail number is unique on a sheet, so the holder passes through a free number first.
        DetailNumber(holder).Set(Guid.NewGuid().ToString("N"));
        var oldNumber = own.AsString();
        own.Set(value);
        DetailNumber(holder).Set(oldNumber);
        if (transaction.Commit() != TransactionStatus.Committed) return false;

        var holderRow = instances.FirstOrDefault(i => i.Id == holder.Id.Value)?.SelectedParameter;
        holderRow?.SaveValue(oldNumber);
        instance.SelectedParameter?.SaveValue(value);
        return true;
    }

    private static Viewport FindHolder(Document document, Viewport viewport, string value) =>
        new FilteredElementCollector(document)
            .OfClass(typeof(Viewport))
            .Cast<Viewport>()
            .FirstOrDefault(v => v.Id != viewport.Id && v.SheetId == viewport.SheetId && DetailNumber(v)?.AsString() == value);

    private static Parameter DetailNumber(Viewport viewport) => viewport.get_Parameter(BuiltInParameter.VIEWPORT_DETAIL_NUMBER);
}
