/*
 * Loads category data for the filter and offers the same
 * element-to-category-tree merge as ProgressWindow. A window built with only a document runs
 * DoWork on its own thread when first rendered, keeps the dispatcher pumping until that thread
 * ends, then closes. This happens only while Utils.ListCategoryFilter is still null. A window
 * built with categories and the fromFilter flag starts a BackgroundWorker at once, and the
 * worker's completion activates and closes the window. DoWork fills Utils.ListCategoryFilter and
 * Constant.SelectedTreeForSetting, which CollectElementInCategory later reads; its document read
 * is handed back to the window's thread, which the pumping serves.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.Models;
using Support;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace AlneNex.One.OneFilter.UI.Windows
{
    /// <summary>
    /// Interaction logic for UIProgressWindow.xaml
    /// </summary>
    public partial class UIProgressWindow : AlneNexWindow
    {
        private readonly BackgroundWorker _bgWorker = new BackgroundWorker();
        private readonly Document _doc;
        private readonly List<CategoryCollection> _categoryCollections;
        private readonly bool _fromFilter;
        /// <summary>
        /// Background-load path; _categoryCollections stays null and _fromFilter stays false.
        /// </summary>
        public UIProgressWindow(Document doc)
        {
            SetValues(Utils.AppContext);
            ButtonState = ButtonStates.CloseOnly;
            _doc = doc;
            InitializeComponent();
        }
        public UIProgressWindow(Document doc, List<CategoryCollection> categoryCollections, bool fromFilter)
        {
            ButtonState = ButtonStates.CloseOnly;
            _doc = doc;
            _categoryCollections = categoryCollections;
            _fromFilter = fromFilter;
            // Called last because the worker starts immediately, before the window is shown, and
            // relies on the fields set above.
            SetupBackgroundWorker();
        }

        private void SetupBackgroundWorker()
        {
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.DoWork += (sender, e) =>
            {

            };
            _bgWorker.RunWorkerCompleted += _bgWorker_RunWorkerCompleted;
            if (!_bgWorker.IsBusy)
            {
                _bgWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Brings the window forward and then closes it.
        /// </summary>
        private void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Activate();
            Close();
        }

        public void DoWork()
        {
            try
            {
                // The document is read on the window's own thread, where the host API may be
                // called. If InitMarkShareParameter throws, the field stays null and the next
                // window opening runs the load again.
                Utils.ListCategoryFilter = Dispatcher.Invoke(() => Utils.InitMarkShareParameter(_doc));

                ConcurrentBag<CategoryCollection> parallelCate = new ConcurrentBag<CategoryCollection>();

                Parallel.ForEach(Utils.ListCategoryFilter, categoryItem =>
                {

                    parallelCate.Add(categoryItem);
                });
                // The bag loses order, so the list is sorted by category name afterwards.
                // SelectedTreeForSetting gets a new list, separate from ListCategoryFilter.
                var listCategory = parallelCate.ToList().OrderBy(x=>x.Name).ToList();
                Constant.SelectedTreeForSetting = listCategory;
            }
            catch (Exception ex)
            {
                Logger.LogError(Utils.AppContext, ex);
            }
        }

        public void CollectElementInCategory()
        {
            try
            {

                // Progress goes through the shared ProgressViewModelHolder rather than a
                // window-owned view model. No cancellation check follows, so the trees are rebuilt
                // from whatever the collection returns.
                List<CustomItem> itemCustomItems = Utils.CollectElementsIfCategories(_doc, _categoryCollections, ProgressViewModelHolder.ProgressViewModelInstance);
                ConcurrentBag<CustomItem> collectedCustomItems = new ConcurrentBag<CustomItem>();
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


                // Iterates a snapshot and attaches each item to the category of its name. Items
                // without a match are skipped.
                foreach (CustomItem customEle in oldCustomItems.ToList())
                {
                    var categoryItem = oldCategoryCollections.FirstOrDefault(x => x.Name == customEle.CategoryName);
                    if (categoryItem != null)
                    {
                        Utils.AddChildren(categoryItem, customEle);

                    }

                }

            }

            catch (Exception ex)
            {
                Logger.LogError(Utils.AppContext, ex);

            }

        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // After a successful DoWork, ListCategoryFilter is set, and later windows skip this
            // block.
            if (Utils.ListCategoryFilter == null)
            {
                var workerThread = new Thread(DoWork);
                workerThread.Start();

                // Pumps the dispatcher so the window keeps responding while DoWork runs. Between
                // pumps the UI thread sleeps 1000 ms, so repaints and the final close can lag by
                // up to a second.
                while (workerThread.IsAlive)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(1000);
                }
                Close();
            }
        }

    }
}
