/*
 * Applies a temporary copy of a view template to chosen views and later puts their original
 * templates back. DuplicateTemplate must run first: it copies the document's first view template,
 * frees all its parameters from template control, sets every link to follow the host view and
 * hides most categories. ApplyTemplateToView records each view's original template and a duplicate
 * of the view in a ViewTemplateInfo before switching the view to the copy. RestoreAffectedView and
 * RestoreTemplates read those records to reassign the original templates, and RestoreTemplates
 * also deletes the copy. All document changes need an open Revit transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.SheetGen.Core.Helpers
{
    /// <summary>
    /// This class is an amalgam of many 1-method View template classes and processes.
    /// </summary>
    public class ViewTemplateUtils
    {
        private readonly Document _doc;
        /// <summary>
        /// Null until DuplicateTemplate runs and again after RestoreTemplates; ApplyTemplateToView
        /// needs it set.
        /// </summary>
        private View _duplicateTempView;
        /// <summary>
        /// One record per source view, holding its original template id and its duplicates.
        /// </summary>
        private readonly List<ViewTemplateInfo> _viewTemplateInfos = new List<ViewTemplateInfo>();
        /// <summary>
        /// to support multiple checkout
        /// </summary>
        private readonly bool _isWorkshared;
        /// <summary>
        /// Workshared state is read once here, and IsCheckedOut relies on it.
        /// </summary>
        public ViewTemplateUtils(Document doc)
        {
            this._doc = doc;
            this._isWorkshared = doc.IsWorkshared;
        }

        private View FindFirstViewTemplate()
        {
            return new FilteredElementCollector(_doc).OfClass(typeof(View))
                .Cast<View>().FirstOrDefault(x => x.IsTemplate);
        }

        /// <summary>
        /// Requires at least one view template in the document, since the first one found is the
        /// one copied.
        /// </summary>
        public void DuplicateTemplate()
        {
            var template = FindFirstViewTemplate();
            var id = ElementTransformUtils.CopyElement(_doc, template.Id, new XYZ(0, 0, 0)).First();
            _duplicateTempView = _doc.GetElement(id) as View;
            // Marking every template parameter as not controlled means the copy imposes none of
            // them on the views it is applied to.
            IList<ElementId> toKeep = _duplicateTempView.GetTemplateParameterIds();
            _duplicateTempView.SetNonControlledTemplateParameterIds(toKeep);
            var viewLinks = new FilteredElementCollector(_doc)
                .OfClass(typeof(RevitLinkType))
                .Cast<RevitLinkType>()
                .ToList();
            // Each link type is set to follow the host view's visibility.
            foreach (RevitLinkType link in viewLinks)
            {
                ElementId linkTypeId = link.Id;
                RevitLinkGraphicsSettings rst = _duplicateTempView.GetLinkOverrides(linkTypeId);
                rst.LinkVisibilityType = LinkVisibility.ByHostView;
                _duplicateTempView.SetLinkOverrides(linkTypeId, rst);
            }
            this.HideAllHideableCategories(_duplicateTempView);
        }

        /// <summary>
        /// Hides all hideable categories from the view
        /// </summary>
        /// <param name="targetView">The view to hide all categories</param>
        public void HideAllHideableCategories(View targetView)
        {
            // Categories excluded by IsHideableCategory are made visible along with all their
            // subcategories; every other top-level category is hidden, and its subcategories are
            // left as they are.
            foreach (Category cat in this._doc.Settings.Categories)
            {
                ElementId catId = cat.Id;
                if (!IsHideableCategory(catId.getLongValue()))
                {
                    this.UnHideCategory(targetView, catId);
                    foreach (Category subCat in cat.SubCategories)
                    {
                        this.UnHideCategory(targetView, subCat.Id);
                    }
                }
                else
                {
                    this.HideCategory(targetView, catId);
                }
            }
        }
        /// <summary>
        /// The Viewers category is never changed, and categories the view cannot hide are skipped
        /// without error; UnHideCategory applies the same guards.
        /// </summary>
        private void HideCategory(View view, ElementId catId)
        {
            if (catId.IsBuiltInCategory(BuiltInCategory.OST_Viewers))
                return;
            if (view.CanCategoryBeHidden(catId))
            {
                view.SetCategoryHidden(catId, true);
            }
        }

        private void UnHideCategory(View view, ElementId catId)
        {
            if (catId.IsBuiltInCategory(BuiltInCategory.OST_Viewers))
                return;
            if (view.CanCategoryBeHidden(catId))
            {
                view.SetCategoryHidden(catId, false);
            }
        }

        private bool IsCheckedOut(ElementId elementId)
        {
            // Without worksharing every element counts as editable; otherwise only elements owned
            // by another user are refused.
            if (!_isWorkshared)
                return true;
            return WorksharingUtils.GetCheckoutStatus(_doc, elementId) != CheckoutStatus.OwnedByOtherUser;
        }
        /// <summary>
        /// Exceptions go to onException instead of propagating; with a null callback they are
        /// swallowed.
        /// </summary>
        public void TryApplyTemplateToView(View view, Action<System.Exception> onException)
        {
            try
            {
                this.ApplyTemplateToView(view);
            }
            catch (System.Exception e)
            {
                onException?.Invoke(e);
            }
        }
        private void ApplyTemplateToView(View view)
        {
            var viewId = view.Id;
            if (!IsCheckedOut(viewId))
                return;
            if (!IsSupportedView(view))
                return;
            // A view that is already recorded is skipped, so a second call cannot overwrite its
            // original template with the temporary one.
            if (_viewTemplateInfos.FirstOrDefault(x => x.SourceViewId == viewId.getLongValue()) != null)
                return;
            // The duplicate is recorded under the source view, so restoring the source also
            // restores it.
            View duplicateView = _doc.GetElement(view.Duplicate(ViewDuplicateOption.Duplicate)) as View;
            ViewTemplateInfo viewTemplateInfo = new ViewTemplateInfo(
                viewId.getLongValue(),
                view.ViewTemplateId.getLongValue());
            viewTemplateInfo.AddDuplicate(duplicateView.Id.getLongValue());
            _viewTemplateInfos.Add(viewTemplateInfo);
            // The switch comes last, so an exception in the earlier steps leaves the view on its
            // own template.
            view.ViewTemplateId = _duplicateTempView.Id;
        }

        /// <summary>
        /// If view is duplicated, need to add for duplicated view too?
        /// </summary>
        /// <param name="targetView"></param>
        /// <param name="duplicateView"></param>
        public void AppendAffectedView(View targetView, View duplicateView)
        {
            // Acts only when the target view passes IsSupportedView and already has a record;
            // AddDuplicate ignores an id that is already listed.
            if (duplicateView == null || !IsSupportedView(targetView))
                return;
            ViewTemplateInfo viewTemplateInfo = _viewTemplateInfos.FirstOrDefault(x => x.SourceViewId == targetView.Id.getLongValue());
            if (viewTemplateInfo != null)
            {
                viewTemplateInfo.AddDuplicate(duplicateView.Id.getLongValue());
            }
        }

        /// <summary>
        /// Reassigns the recorded original template to the duplicate and then to the target; the
        /// record is kept, so RestoreTemplates processes this view again later.
        /// </summary>
        public void RestoreAffectedView(View targetView, View duplicateView)
        {
            var templateInfo = _viewTemplateInfos.FirstOrDefault(x => x.SourceViewId == targetView.Id.getLongValue());
            // -1 is passed on when no duplicate is given.
            var dupViewId = duplicateView?.Id.getLongValue() ?? -1;
            if (templateInfo != null)
            {
                View sourceView = _doc.AsElement<View>(templateInfo.SourceViewId);
                SetViewTemplate(_doc, dupViewId, templateInfo, sourceView);
                SetViewTemplate(_doc, targetView.Id.getLongValue(), templateInfo, sourceView);
            }
        }
        public void RestoreTemplates()
        {
            // Does nothing if DuplicateTemplate never ran or RestoreTemplates already ran, since
            // both leave the copy reference null.
            if (_duplicateTempView == null)
                return;

            // The template copy is deleted once the recorded views have been restored.
            var delete = new List<ElementId> { _duplicateTempView.Id };
            foreach (ViewTemplateInfo viewTemplateInfo in _viewTemplateInfos)
            {
                ElementId viewId = viewTemplateInfo.SourceViewId.ToElementId();
                View targetView = _doc.GetElement(viewId) as View;
                // Every recorded duplicate gets the same previous template, with the source view
                // as its parameter source.
                SetViewTemplate(_doc, viewTemplateInfo.SourceViewId, viewTemplateInfo, targetView);
                foreach (long viewTemplateInfoDuplicatedViewId in viewTemplateInfo.DuplicatedViewIds)
                {
                    SetViewTemplate(_doc, viewTemplateInfoDuplicatedViewId, viewTemplateInfo, targetView);
                }
            }

            _duplicateTempView = null;
            ICollection<ElementId> deletedElements = _doc.Delete(delete);
            // Clearing the records lets the helper be reused for another DuplicateTemplate cycle.
            _viewTemplateInfos.Clear();
        }
        /// <summary>
        /// Restores PreviousTemplateId; -1 is the invalid element id, meaning the view had no
        /// template, and in that case sourceView's parameters are copied onto the view with
        /// ApplyViewTemplateParameters.
        /// </summary>
        private static void SetViewTemplate(Document doc, long viewId, ViewTemplateInfo viewTemplateInfo, View sourceView)
        {
            View view = doc.AsElement<View>(viewId);
            if (view != null)
            {
                view.ViewTemplateId = viewTemplateInfo.PreviousTemplateId.ToElementId();
                if (viewTemplateInfo.PreviousTemplateId == -1L)
                {
                    view.ApplyViewTemplateParameters(sourceView);
                }
            }
        }
        /// <summary>
        /// Returns false only for lines, grids, areas, spaces, rooms and raster images, compared as
        /// built-in category values; the list is rebuilt on every call.
        /// </summary>
        internal bool IsHideableCategory(long element)
        {
            var unHideableCategories = new List<long>();
            unHideableCategories.Add((long)BuiltInCategory.OST_Lines);
            unHideableCategories.Add((long)BuiltInCategory.OST_Grids);
            unHideableCategories.Add((long)BuiltInCategory.OST_Areas);
            unHideableCategories.Add((long)BuiltInCategory.OST_MEPSpaces);
            unHideableCategories.Add((long)BuiltInCategory.OST_Rooms);
            unHideableCategories.Add((long)BuiltInCategory.OST_RasterImages);

            if (unHideableCategories.Contains(element))
                return false;
            return true;
        }
        internal bool IsSupportedView(View view)
        {
            if (view != null)
            {
                if (IsSupportedView(view.ViewType))
                {
                    return this.IsViewTemplateSettingOk(view);
                }
            }
            return false;
        }

        /// <summary>
        /// Null, legend, drafting, rendering, schedule and report view types are rejected; the
        /// remaining types then depend on SupportsViewTemplate.
        /// </summary>
        private bool IsSupportedView(ViewType? viewType)
        {
            if (viewType.HasValue)
            {
                ViewType value = viewType.GetValueOrDefault();
                if (value != ViewType.Legend
                    && value != ViewType.DraftingView
                    && value != ViewType.Rendering
                    && value != ViewType.Schedule
                    && value != ViewType.PanelSchedule
                    && value != ViewType.ColumnSchedule
                    && value != ViewType.Report
                    && value != ViewType.CostReport
                    && value != ViewType.LoadsReport)
                {
                    return value.SupportsViewTemplate();
                }
            }
            return false;
        }

        /// <summary>
        /// When the VIEW_TEMPLATE parameter is missing or not visible the view passes; otherwise it
        /// passes only if AsInteger returns 0.
        /// </summary>
        private bool IsViewTemplateSettingOk(View view)
        {
            Parameter parameter = view.get_Parameter(BuiltInParameter.VIEW_TEMPLATE);
            if (parameter != null && parameter.IsVisible())
            {
                if (parameter != null)
                {
                    return parameter.AsInteger() == 0;
                }
                return false;
            }
            return true;
        }
    }
}
