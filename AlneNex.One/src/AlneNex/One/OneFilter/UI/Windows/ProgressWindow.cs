/*
 * Collects the elements of the given categories while this window is on screen, then rebuilds the
 * shared name-view trees and reattaches items under their category entries. The work starts from
 * ContentRendered and runs on the UI thread, and the window closes itself when it returns.
 * Progress and cancellation go through a ProgressViewModel built with this window, which
 * Utils.CollectElementsIfCategories reports to. The fromFilter flag decides which Constant tree
 * gets which copy and which category list the reattach step searches.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.OneFilter.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.OneFilter.UI.Windows
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : AlneNexWindow
    {
        private readonly UIDocument _uidoc;

        private readonly Document _doc;
        private readonly bool _fromFilter;
        private readonly List<CategoryCollection> _categoryCollections;
        private bool _selectAll;
        /// <summary>
        /// Becomes true once collection finishes without cancellation; while it is still false,
        /// closing the window also closes the view model.
        /// </summary>
        private bool _isWindowClosed;

        private readonly ProgressViewModel viewModel;
        public ProgressWindow(UIDocument uidoc, List<CategoryCollection> categoryCollections, bool fromFilter)
        {
            _uidoc = uidoc;
            _doc = _uidoc.Document;
            _fromFilter = fromFilter;
            _categoryCollections = categoryCollections;
            viewModel = new ProgressViewModel(this);
            InitializeComponent();
        }

        public bool IsCancelled => viewModel.IsCancelled;
        public bool SelectAll
        {
            get => _selectAll;
            set
            {
                _selectAll = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Runs after the first render, so the please-wait text is visible before the blocking
        /// collection starts. The window closes afterwards even when collection failed or was
        /// cancelled.
        /// </summary>
        private void wndProgres_ContentRendered(object sender, EventArgs e)
        {
            CollectElementsInCategory();
            Close();
        }

        private void wndProgres_Closed(object sender, EventArgs e)
        {
            if (!_isWindowClosed)
            {
                viewModel.Close(true);
            }
        }
        public void CollectElementsInCategory()
        {
            try
            {

                Logger.LogEvent(Utils.AppContext);

                // Reports progress and cancellation through viewModel, and the result is used only
                // when the user did not cancel.
                var itemCustomItems = Utils.CollectElementsIfCategories(_doc, _categoryCollections, viewModel);
                if (!viewModel.IsCancelled)
                {
                    // The bag ends up with the same items as itemCustomItems but in no guaranteed
                    // order, so the two trees get equal contents that may be ordered differently.
                    ConcurrentBag<CustomItem> collectedCustomItems = new ConcurrentBag<CustomItem>();
                    _isWindowClosed = true;

                    Parallel.ForEach(itemCustomItems, categoryItem =>
                    {
                        collectedCustomItems.Add(categoryItem);
                    });
                    // These keep the lists referenced before CopyList runs. With fromFilter they
                    // switch to the filter category list and the original tree.
                    var oldCategoryCollections = Constant.SelectedTreeForSetting;
                    var oldCustomItems = Constant.SelectedTreeForNameView;

                    if (_fromFilter)
                    {
                        oldCategoryCollections = Utils.ListCategoryFilter;
                        oldCustomItems = Constant.OriginalTreeForNameView;

                        Utils.CopyList(Constant.OriginalTreeForNameView, collectedCustomItems);
                        Utils.CopyList(Constant.SelectedTreeForNameView, itemCustomItems);
                    }
                    else
                    {
                        Utils.CopyList(Constant.OriginalTreeForNameView, itemCustomItems);
                        Utils.CopyList(Constant.SelectedTreeForNameView, collectedCustomItems);
                    }


                    // Iterates a snapshot, attaching each item to the category of its name. For
                    // example, an item of Walls goes under the Walls row, and items with no match
                    // are skipped.
                    foreach (CustomItem customEle in oldCustomItems.ToList())
                    {
                        var categoryItem = oldCategoryCollections.FirstOrDefault(x => x.Name == customEle.CategoryName);
                        if (categoryItem != null)
                        {
                            Utils.AddChildren(categoryItem, customEle);

                        }

                    }

                }
                Logger.LogSuccess(Utils.AppContext);

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the Close call in the ContentRendered
                // handler still runs.
                Logger.LogError(Utils.AppContext, ex);
            }

        }

        private void wndProgres_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the PleaseWait resource followed by a space before any work starts.
            Utils.SetTextBlock(summaryLabel, string.Format("{0} ", System.Windows.Application.Current.FindResource("PleaseWait")));
        }
    }
}
