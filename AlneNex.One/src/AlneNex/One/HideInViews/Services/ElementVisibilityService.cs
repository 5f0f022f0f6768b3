/*
 * Applies one hide or unhide request to every listed view inside a single Revit transaction group,
 * so the whole run becomes one undo entry. Each view gets its own transaction, and only when
 * something would actually change. A view that is missing, rejects overrides, has nothing it can
 * act on or is already in the target state gets an unsuccessful or skipped result with no
 * transaction. A failure inside one view's transaction is caught and recorded in that view's
 * result, and the loop goes on. Cancellation or any other escaping exception rolls back the whole
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Data.Models.Enums;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.HideInViews.Services
{
    public class ElementVisibilityService(
        Document document,
        string transactionName,
        ICustomLogger logger)
    {
        private readonly Document document = document;
        private readonly ICustomLogger logger = logger;
        private readonly string transactionName = transactionName;

        public List<ViewProcessResult> Apply(
            HideInViewsSettings settings,
            Action onViewProcessed,
            CancellationToken cancellationToken)
        {
            var reports = new List<ViewProcessResult>();

            // Elements are resolved once, before the loop, and ids that no longer exist are
            // dropped, so every view works with the same Element objects. In category mode this
            // list stays empty.
            var activeElements = settings.HideMode == HideMode.Elements
                ? settings.SelectedElements.Select(e => GetElement(e)).Where(e => e is not null).ToList()
                : [];

            var selectedCategoryIds = settings.HideMode == HideMode.Category
                ? settings.SelectedCategoryIds.Select(id => new ElementId(id)).ToList()
                : [];

            var group = new TransactionGroup(document, GetTransactionGroupName(settings.HideAction));

            try
            {
                var status = group.Start();

                // There is one result per listed view, in the same order, so the number of
                // callback calls equals ViewInfos.Count when the run is not cancelled.
                foreach (var viewInfo in settings.ViewInfos)
                {
                    // Cancellation is checked only between views, so a view that has already
                    // started always runs to the end of its own transaction.
                    cancellationToken.ThrowIfCancellationRequested();
                    reports.Add(ProcessView(viewInfo, activeElements, selectedCategoryIds, settings));
                    onViewProcessed?.Invoke();
                }

                // Assimilate merges the committed per-view transactions into one undo entry named
                // after the action.
                var finishStatus = group.Assimilate();
            }
            catch (Exception ex)
            {
                // Rolling back the group undoes every view that has already been committed.
                // Cancellation is rethrown without being logged, and the partial reports are
                // discarded.
                if (group != null && group.HasStarted())
                {
                    var rollbackStatus = group.RollBack();
                }
                
                if (ex is not OperationCanceledException)
                {
                    logger.Log(ex);
                }
                throw;
            }
            finally
            {
                group?.Dispose();
            }

            return reports;
        }

        private static string GetTransactionGroupName(HideAction action)
        {
            return action == HideAction.Hide 
                ? LangDictHV.Hide
                : LangDictHV.Unhide;
        }

        private ViewProcessResult ProcessView(
            ViewInfo viewInfo,
            IList<Element> elements,
            IList<ElementId> categories,
            HideInViewsSettings settings)
        {
            var result = new ViewProcessResult();
            result.ViewName = viewInfo.ViewName;
            result.ViewTypeName = viewInfo.ViewTypeName;
            result.Description = string.Empty;

            var view = document.GetElement(new ElementId(viewInfo.ViewId)) as View;
            if (view == null)
            {
                result.Outcome = ProcessOutcome.Unsuccessful;
                result.Description = LangDictHV.ViewNoLongerExists;
                return result;
            }

            if (!view.AreGraphicsOverridesAllowed())
            {
                result.Outcome = ProcessOutcome.Skipped;
                result.Description = LangDictHV.ViewDoesNotAllowOverrides;
                return result;
            }

            // Every mode other than Category takes the element path.
            return settings.HideMode == HideMode.Category
                ? ProcessCategory(view, categories, settings.HideAction, result)
                : ProcessElement(view, elements, settings.HideAction, result);
        }

        private ViewProcessResult ProcessCategory(
            View view,
            IList<ElementId> categories,
            HideAction action,
            ViewProcessResult result)
        {
            // Only category mode skips views that are controlled by a view template. Element mode
            // goes on for those views.
            if (view.ViewTemplateId != ElementId.InvalidElementId)
            {
                result.Outcome = ProcessOutcome.Skipped;
                result.Description = LangDictHV.ViewControlledByViewTemplate;
                return result;
            }

            // Categories this view cannot hide are dropped. If none are left, the view is skipped
            // as having none defined.
            var safeCategories = categories
                .Where(id => view.CanCategoryBeHidden(id))
                .ToList();

            if (safeCategories.Count == 0)
            {
                result.Outcome = ProcessOutcome.Skipped;
                result.Description = LangDictHV.NoCategoriesApplyToView;
                return result;
            }

            var shouldHide = action == HideAction.Hide;
            // For example, hiding categories A, B and C when B is already hidden leaves A and C.
            // If all three are already hidden, the view is skipped with the done message and no
            // transaction is opened.
            var actionable = safeCategories
                .Where(id => view.GetCategoryHidden(id) != shouldHide)
                .ToList();

            if (actionable.Count == 0)
            {
                result.Outcome = ProcessOutcome.Skipped;
                result.Description = shouldHide
                    ? LangDictHV.CategoriesAlreadyHiddenInView
                    : LangDictHV.CategoriesAlreadyVisibleInView;
                return result;
            }

            return RunInTransaction(action, result, () =>
            {
                foreach (var id in actionable)
                    view.SetCategoryHidden(id, shouldHide);
            });
        }

        private ViewProcessResult ProcessElement(
            View view,
            IList<Element> elements,
            HideAction action,
            ViewProcessResult result)
        {
            // Elements that cannot be hidden in this view are dropped first. An empty result means
            // the view is skipped as having none defined.
            var validElements = elements
                .Where(e => e.CanBeHidden(view))
                .ToList();

            if (validElements.Count == 0)
            {
                result.Outcome = ProcessOutcome.Skipped;
                result.Description = action == HideAction.Hide
                    ? LangDictHV.NothingToHideInView
                    : LangDictHV.NothingToUnhideInView;
                return result;
            }

            // For example, an unhide request over three valid elements where only one is hidden
            // acts on that one element only.
            var actionableElements = GetElementsWithAction(validElements, view, action);

            if (actionableElements.Count == 0)
            {
                result.Outcome = ProcessOutcome.Skipped;
                result.Description = action == HideAction.Hide
                    ? LangDictHV.AlreadyHiddenInView
                    : LangDictHV.NothingToUnhideInView;
                return result;
            }

            return RunInTransaction(action, result, () =>
            {
                if (action == HideAction.Hide)
                    view.HideElements(actionableElements);
                else
                    view.UnhideElements(actionableElements);
            });
        }

        /// <summary>
        /// The transaction is named after the stored name and the action's enum name, for example
        /// "&lt;name&gt;_Hide". Outcome is set to Successful only after Commit returns without
        /// throwing. Any exception is rolled back, logged and written into Description, and the
        /// method returns normally so the group loop goes on to the next view.
        /// </summary>
        private ViewProcessResult RunInTransaction(HideAction action, ViewProcessResult result, Action operation)
        {
            var transaction = new Transaction(document,
                $"{transactionName}_{action}");
            try
            {
                var status = transaction.Start();

                operation();

                var finishStatus = transaction.Commit();
                result.Outcome = ProcessOutcome.Successful;
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.HasStarted())
                    transaction.RollBack();

                logger?.Log(ex);

                result.Outcome = ProcessOutcome.Unsuccessful;
                result.Description = ex.Message ?? string.Empty;
            }
            finally
            {
                transaction?.Dispose();
            }

            return result;
        }

        private static List<ElementId> GetElementsWithAction(IList<Element> elements, View view, HideAction action)
        {
            bool shouldHide = action == HideAction.Hide;
            return
            [
                .. elements
                    .Where(e =>
                        e.CanBeHidden(view) &&
                        e.IsHidden(view) != shouldHide)
                    .Select(e => e.Id),
            ];
        }

        /// <summary>
        /// This returns null for an id that no longer exists. The caller at the start of Apply
        /// filters those nulls out.
        /// </summary>
        private Element GetElement(ElementInfo e)
        {
            return document.GetElement(new ElementId(e.ElementId));
        }
    }
}
