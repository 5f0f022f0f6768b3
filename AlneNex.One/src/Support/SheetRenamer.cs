/*
 * Applies the chosen parameters as new names. Each editor packs UsedParameters, the default
 * separator and its checkbox into one BuildNameRequest and passes every item in ItemsToHandle to
 * its renaming service. SheetRenamer does only that for sheet items. ViewRenamingEditor then finds
 * views that now share both type and name, and asks its service to add occurrence numbers to every
 * member of such a group after the first, checking against the names of views in AllViews outside
 * the group.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    /// <summary>
    /// Parameter editor for renaming sheets.
    /// </summary>
    internal class SheetRenamer<G> : ScopedSheetBase<G>, ISheetRenamerViewModel<G>, IParametersScopeProvider<G>, ISheetItemsSource<G>
        where G : ISheetModel
    {
        private readonly ISheetRenamingService _renamingService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SheetRenamer{G}"/> class.
        /// </summary>
        /// <param name="renamingService">The sheet renaming service.</param>
        public SheetRenamer(ISheetRenamingService renamingService) : base()
        {
            this._renamingService = renamingService;
        }

        /// <summary>
        /// Handle the rename request for selected sheets with the configured parameters.
        /// </summary>
        protected override void ApplyChanges()
        {
            // One request is built and shared by all items, so every sheet is renamed from the
            // same parameter list and separator settings.
            BuildNameRequest Request = new
            (
                parameters: UsedParameters,
                defaultFieldSeparator: this.DefaultFieldSeparator,
                includeSeparators: this.DefaultSeparatorChecked
            );

            // Items are renamed in list order; each can be typed as ISheetModel because of the
            // constraint on G.
            foreach (ISheetModel ActiveItem in ItemsToHandle)
                _renamingService.BuildName(ActiveItem, Request);
        }

    }

        /// <summary>
        /// Parameter editor for renaming views.
        /// </summary>
        internal class ViewRenamingEditor : ParameterEditorBase<ViewManagerView>, IViewManagerViewModel, ISheetItemsSource<ViewManagerView>
    {
        private readonly IViewRenamingService _renamingService;
        /// <summary>
        /// The caller must fill this before applying; if it is left empty, the occurrence step
        /// below has no outside names to compare against.
        /// </summary>
        private List<ViewManagerView> _allViews = new List<ViewManagerView>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewRenamingEditor"/> class.
        /// </summary>
        /// <param name="renamingService">The View renaming service.</param>
        public ViewRenamingEditor(IViewRenamingService renamingService) : base()
        {
            this._renamingService = renamingService;
            this.SourceLabel = InstanceHolder3875.GetLabel();
        }

        public List<ViewManagerView> AllViews
        {
            get => _allViews;
            set => _allViews = value;
        }

        /// <summary>
        /// Handle the rename request for selected views with the configured parameters.
        /// </summary>
        protected override void ApplyChanges()
        {
            // Use the group parameters to build the name request
            BuildNameRequest request = new
            (
                parameters: UsedParameters,
                defaultFieldSeparator: this.DefaultFieldSeparator,
                includeSeparators: this.DefaultSeparatorChecked
            );

            // Apply the changes selected by the user to the name of views
            foreach (ViewManagerView viewItem in ItemsToHandle)
            {
                // Every view is renamed first, so the grouping below reads ViewName only after all
                // of these calls have run.
                _renamingService.BuildName(viewItem, request);
            }

            // Apply most simple occurrence number on the remaining views in each group based on view type and name
            var duplicateGroups = ItemsToHandle
                 .GroupBy(s => $"{s.ViewType}-{s.ViewName}")
                 .Where(g => g.Count() > 1)
                 .Select(g => g.ToList());

            // Views are keyed by type and name together: two views of the same type both named
            // 'Level 1' share a key, while two views of different types with that name do not.
            // Groups of one are dropped, and the deferred query runs when this loop enumerates it.
            foreach (var group in duplicateGroups)
            {
                // The counter starts at 1 for each group and is passed by ref, so the service can
                // advance it from one member of the group to the next.
                int expectedOccurrenceNumber = 1;

                // Skip the first item since it already has the correct name
                List<ViewManagerView> remainingViews = AllViews.Where(v => !group.Contains(v)).ToList();

                // Starting at index 1 leaves the first view of each group without an occurrence
                // number.
                for (int i = 1; i < group.Count; i++)
                {
                    // Get existing names from the views outside the group
                    var existingNames = new HashSet<string>();
                    // The HashSet keeps one entry per distinct name among the views outside the
                    // group.
                    foreach (ViewManagerView view in remainingViews)
                    {
                        existingNames.Add(view.ViewName);
                    }

                    _renamingService.SetUniqueViewName(group[i], existingNames, ref expectedOccurrenceNumber);
                }
            }
        }
    }
}
