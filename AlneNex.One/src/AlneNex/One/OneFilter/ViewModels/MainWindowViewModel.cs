/*
 * Sets up the add-in's main window and turns its buttons into messages for the tab view models.
 * The constructor clears the shared event aggregator, subscribes to selection and filter messages
 * from the selections manager, switches to the tab of any pending selection and stores the window as the
 * selection context. Visualize and Contains first refresh their settings from the window, then
 * publish the current tab index so the matching tab view model can react, and finally switch tabs.
 * If the settings are empty, they log the error and show a dialog instead. The section box command
 * passes the checked elements to the section box tool.
 */
using Autodesk.Revit.UI;
using Support;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.UI.Windows;
using AlneNex.One.Commons.UI.Windows;
using System;
using System.Linq;
using System.Windows;

namespace AlneNex.One.OneFilter.ViewModels
{
    /// <summary>
    /// MainWindow view model
    /// </summary>
    public class MainWindowViewModel
        : InitViewModel
    {
        #region Fields
        private int _selectedTabIndex;
        private readonly Autodesk.Revit.DB.Document _document;
        private readonly UIDocument _uidoc;
        #endregion



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelWnd">The opened WPF window</param>
        public MainWindowViewModel(Window modelWnd, UIDocument uidoc)
        {
            #region Start
            // Usage logging brackets the constructor: LogBeginMethod here, and LogEndMethod as its last
            // step.
            UI.Logger.LogBeginMethod();

            // Reset is called before the two subscriptions below, so they are added after it and
            // are not affected by it.
            EventAggregator.Instance.Reset();

            // Register the inputs
            EventAggregator.Instance.Subscribe<int>(this, this.InitializeSelection, Context.SelectionPassedFromSelectionsManager);
            // Both handlers ignore the id they receive and only switch the active tab.
            EventAggregator.Instance.Subscribe<int>(this, this.InitializeFilter, Context.FilterPassedFromSelectionsManager);
            #endregion

            // Switch to the tab of the pending selection if any (the tab, built when first shown,
            // takes the selection itself):
            var pendingSelection = PendingSelection.Waiting;
            // Apply runs only when a selection waits; null means nothing was waiting.
            if (pendingSelection is not null)
            {
                pendingSelection.Apply();
            }

            // IsFamilyDocument and the command handlers read these fields, so they must stay
            // assigned in the constructor.
            _document = uidoc.Document;
            _uidoc = uidoc;

            // Set the visualize context
            this.SetSelectionContext(modelWnd);
            IsInitialized = true;

            // Here is just for loging
            UI.Logger.LogEndMethod();
        } // MainWindowViewModel



        #region View Models
        /// <summary>Spin the model with the provided parameters.</summary>
        public CommandBase<UI_MainWindow> VisualizeCommand
        {
            // Each read builds a new command, and IsMainWindowGiven decides
            // whether it can run; the same holds for the two commands below.
            get => new(Visualize, IsMainWindowGiven);
        } // VisualizeCommand

        /// <summary>Create a section box around the selected element(s)</summary>
        public CommandBase<UI_MainWindow> SectionBoxCommand
        {
            get => new(SectionBox, IsMainWindowGiven);
        } // SectionBoxCommand

        /// <summary>Visualize the object based on the provided contains check.</summary>
        public CommandBase<UI_MainWindow> ContainsCommand
        {
            get => new(Contains, IsMainWindowGiven);
        } // ContainsCommand


        public bool IsFamilyDocument => _document.IsFamilyDocument;

        /// <summary>Gets or sets the property that determines
        /// which tab within the user interface the user
        /// has selected.</summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            // Each set, even to the same index, stores the value, tracks it and notifies bindings,
            // in that order. Visualize and Contains publish this value as the tab id the tab view
            // models compare against.
            set
            {
                _selectedTabIndex = value;
                VisualizeFeature.ViewModels.VisualizeControlViewModel.CurrentTab = value;
                SelectionsAndRuleFilters.ViewModels.RuleFiltersViewModel.CurrentTab = value;
                this.OnPropertyChanged(() => SelectedTabIndex);
            }
        } // SelectedTabIndex
        #endregion

        #region Methods
        /// <summary>Opens the selections tab.</summary>
        /// <param name="selectionId"></param>
        public void InitializeSelection(int selectionId)
        {
            this.SetActiveTabItem(OneFilterTabIndex.SelectionsTab);
        } // InitializeSelection



        /// <summary>Opens the Rule Filters tab, which lists the filter.</summary>
        /// <param name="filterId"></param>
        public void InitializeFilter(int filterId)
        {
            this.SetActiveTabItem(OneFilterTabIndex.RuleFiltersTab);
        } // InitializeFilter

        /// <summary>Switches the window to the given tab through the bound SelectedTabIndex.</summary>
        private void SetActiveTabItem(OneFilterTabIndex tab)
        {
            SelectedTabIndex = (int)tab;
        } // SetActiveTabItem

        /// <summary>The window commands run only when the window is passed as their parameter.</summary>
        private static bool IsMainWindowGiven(UI_MainWindow modelWnd) => modelWnd != null;


        #region Button Methods
        /// <summary>
        /// Ids of the window's checked elements are resolved in this document, so an id with no
        /// element becomes a null entry in the list passed to OpenSectionBox.
        /// </summary>
        private void SectionBox(UI_MainWindow modelWnd)
        {
            // Get the elements from the viewmodel
            var elementsToPass = modelWnd.CollectCheckedElements()
                .Select(x => _document.GetElement(x)).ToList();

            // The "OneFilter" name and FromPlugin tell the section box tool who opened it and how.
            AlneNex.One.SectionBox.Helpers.SectionBoxManager.ShowSectionBox("OneFilter", _uidoc, AlneNex.One.SectionBox.Models.Enums.SectionBoxPluginOpened.FromPlugin, Log.Instance, elementsToPass, modelWnd);
        } // SectionBox

        /// <summary>Spins the model.</summary>
        /// <param name="modelWnd"></param>
        private void Visualize(UI_MainWindow modelWnd)
        {
            // If UpdateSpinSettings throws EmptyException, neither the publish nor the tab switch
            // happens; the message is logged and shown in an info dialog over the selection
            // context window. Other exceptions are not caught here.
            try
            {
                // Update the settings
                modelWnd.UpdateSpinSettings();

                // The publish comes before the tab switch, so the tab view model whose index
                // matches collects elements from its own tab before the search tab opens. For
                // example, on the rules tab, index 1 reaches both handlers, and only
                // RulesAndSetsControlViewModel publishes.
                EventAggregator.Instance.Publish(SelectedTabIndex, Context.VisualizeButtonClicked);
                this.SetActiveTabItem(OneFilterTabIndex.SearchTab);
            }
            catch (EmptyException excpt)
            {
                Log.Instance.LogError(excpt);
                bool result = ShowMessage.Show(excpt.Message, this.GetSelectionContext(), 250);
            }
        } // Visualize



        private void Contains(UI_MainWindow modelWnd)
        {
            // Same order as Visualize, but with the contains settings and message; the contains
            // tab opens only after the publish succeeds.
            try
            {
                // Update the settings
                modelWnd.UpdateContainsSettings();
                
                EventAggregator.Instance.Publish(SelectedTabIndex, Context.ContainsButtonClicked);
                this.SetActiveTabItem(OneFilterTabIndex.ContainsTab);
            }
            catch (EmptyException excpt)
            {
                Log.Instance.LogError(excpt);
                bool result = ShowMessage.Show(excpt.Message, this.GetSelectionContext(), 250);
            }
        } // Contains 
        #endregion
        #endregion
    } // MainWindowViewModel
}
