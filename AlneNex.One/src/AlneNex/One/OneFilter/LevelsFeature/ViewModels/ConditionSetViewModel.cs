/*
 * Backs one condition-set row of the levels window. Each row has an upper and a lower
 * ConditionInformation, and their choices are copied into FilterCriterion.Filter1 and
 * FilterCriterion.Filter2. GeneralInit loads levels and non-vertical reference planes from
 * the active Revit document into lists that both halves share as combo sources. For each half the
 * user can type a name prefix to narrow the list, pick an item from it, or pick a reference plane
 * in the model while the window is minimized. Rows are created and removed through static members,
 * so MParentControl and UIControlExpand are shared by every row. The row's controls reach its
 * [BindableMethod] methods through Commands.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.LevelsFeature.Enums;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.LevelsFeature.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;
using Markers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.OneFilter.LevelsFeature.ViewModels
{
    public partial class ConditionSetViewModel : ViewModelBase
    {
        private List<string> customItems;
        private List<ElementInformation> levelFilterItemsView = new List<ElementInformation>();
        private List<ElementInformation> refPlaneFilterItemsView = new List<ElementInformation>();
        private Element elementRefPlane;
        private List<string> levelRpName;
        /// <summary>
        /// Static, so every row in the window is tracked in the same list. CreateConditionSetUI
        /// adds to it and RemoveOperation removes from it.
        /// </summary>
        private static List<ConditionSetUI> uIControlExpand = new List<ConditionSetUI>();
        private ConditionSetUI conditionSetUI;

        /// <summary>
        /// Each row owns its criterion and two halves: the upper half writes into LevelFilter and
        /// the lower half into RefPlaneFilter.
        /// </summary>
        private FilterCriterion filterCriterion = new FilterCriterion();
        private ConditionInformation upperConditionInformation = new ConditionInformation();
        private ConditionInformation lowerConditionInformation = new ConditionInformation();

        /// <summary>
        /// Builds a fresh row, and GeneralInit must run first so the combo sources exist. The upper
        /// half starts with title index 0, which TextChanged maps to the level list, and condition
        /// index 0. The lower half starts at 1 for both, so it lists reference planes. The
        /// condition indices are copied into the filters at once, so the filters match the combos
        /// before any change is made.
        /// </summary>
        public ConditionSetViewModel(ConditionSetUI conditionSetUI, List<string> items, StackPanel stackPanel)
        {
            this.ConditionSetUI = conditionSetUI;
            this.CustomItems = items;
            // MParentControl is static, so this assignment changes the panel for every row.
            MParentControl = stackPanel;
            GeneralInit();
            UpperConditionInformation.LevelCondition = 0;
            FilterCriterion.Filter1.Condition = (LevelValueFilter)UpperConditionInformation.LevelCondition;
            LowerConditionInformation.LevelCondition = 1;
            FilterCriterion.Filter2.Condition = (LevelValueFilter)LowerConditionInformation.LevelCondition;

            LevelRpName = items;

            UpperConditionInformation.SelectedTitle = 0;
            LowerConditionInformation.SelectedTitle = 1;
        }

        /// <summary>
        /// Rebuilds a row from a saved criterion. GeneralInit must run before FillUIData, because
        /// FillUIData searches the loaded level or reference-plane list for the saved element id.
        /// The items list is copied, so later changes to the caller's list do not reach LevelRpName.
        /// </summary>
        public ConditionSetViewModel(List<string> items, ConditionSetUI conditionSetUI, StackPanel stackPanel,
                                    FilterCriterion filterCriterion)
        {
            MParentControl = stackPanel;
            this.ConditionSetUI = conditionSetUI;
            this.FilterCriterion = filterCriterion;
            GeneralInit();

            LevelRpName = new List<string>(items);
            FillUIData(UpperConditionInformation, filterCriterion.Filter1);
            FillUIData(LowerConditionInformation, filterCriterion.Filter2);
        }

        /// <summary>
        /// Static: holds the panel set by the most recently constructed row, and RemoveOperation
        /// removes rows from it.
        /// </summary>
        public static StackPanel MParentControl { get; set; }

        public static List<ConditionSetUI> UIControlExpand
        {
            get { return uIControlExpand; }
            set { uIControlExpand = value; }
        }


        #region Corresponding view model properties
        /// <summary>
        /// This field includes All Candidates of Levels That must be shown in LevelFilter Control
        /// </summary>
        public List<ElementInformation> LevelFilterItemsView
        {
            get { return levelFilterItemsView; }
            set { levelFilterItemsView = value; }
        }
        /// <summary>
        /// This field includes All Candidates of RefPlanes That must be shown in LevelFilter Control
        /// </summary>
        public List<ElementInformation> RefPlaneFilterItemsView
        {
            get { return refPlaneFilterItemsView; }
            set { refPlaneFilterItemsView = value; }
        }

        public List<string> CustomItems
        {
            get { return customItems; }
            set
            {
                customItems = value;
                OnPropertyChanged("CustomItems");
            }
        }


        public Element ElementRefPlane
        {
            get { return elementRefPlane; }
            set { elementRefPlane = value; }
        }

        public List<string> LevelRpName
        {
            get { return levelRpName; }
            set
            {
                levelRpName = value;
                OnPropertyChanged("LevelRpName");
            }
        }

        public ConditionSetUI ConditionSetUI
        {
            get { return conditionSetUI; }
            set { conditionSetUI = value; }
        }

        public FilterCriterion FilterCriterion
        {
            get { return filterCriterion; }
            set { filterCriterion = value; }
        }

        public ConditionInformation UpperConditionInformation
        {
            get { return upperConditionInformation; }
            set { upperConditionInformation = value; }
        }
        public ConditionInformation LowerConditionInformation
        {
            get { return lowerConditionInformation; }
            set { lowerConditionInformation = value; }
        }



        #endregion

        #region Commands
        /// <summary>
        /// Each read builds a new Command around a parameterless handler that acts on this row.
        /// </summary>
        public CommandBase Remove
        {
            get
            {
                return new CommandBase(RemoveOperation);
            }
        }
        public CommandBase ChangeInLevelCondition
        {
            get
            {
                return new CommandBase(LevelSelectedItemChanged);
            }
        }
        public CommandBase ChangeInRpCondition
        {
            get
            {
                return new CommandBase(ReferencePlaneSelectedItemChanged);
            }
        }

        #endregion

        /// <summary>
        /// Fills the item lists in place rather than replacing them. Both halves get the same list
        /// instances, with levels as the upper source and reference planes as the lower source.
        /// </summary>
        private void GeneralInit()
        {
            GetLevelsFromRevitDoumnet();
            GetReferencePlanesFromRevitDocument();
            UpperConditionInformation.LevelInformation = LevelFilterItemsView;
            LowerConditionInformation.LevelInformation = LevelFilterItemsView;
            UpperConditionInformation.RpInformation = RefPlaneFilterItemsView;
            LowerConditionInformation.RpInformation = RefPlaneFilterItemsView;
        }

        /// <summary>
        /// Restores one half. The title and condition indices come straight from the saved filter.
        /// The selected title item is the entry of the list that title shows (levels or reference
        /// planes) whose Id equals SelectedElementId, and when none matches, Find gives null and
        /// the title stays empty.
        /// </summary>
        private void FillUIData(ConditionInformation conditionInformation, Filter conditionFilter)
        {
            conditionInformation.SelectedTitle = conditionFilter.SelectionTye;
            conditionInformation.LevelCondition = (int)conditionFilter.Condition;
            conditionInformation.SelectedInformation = conditionInformation.Information.Find(e => e.Id == conditionFilter.SelectedElementId);
        }


        /// <summary>
        /// Adds one new row to the panel and to the static row list. ConditionSetExpand.SetExpander
        /// runs only when no row is tracked yet, which means for the first row after the list was
        /// empty.
        /// </summary>
        internal static ConditionSetUI CreateConditionSetUI(List<string> items, StackPanel mParentControl)
        {
            if (UIControlExpand.Count == 0)
            {
                ConditionSetExpand.SetExpander(ConditionSetUI.MCollapseExpand());
            }
            var newConditionSetUI = new ConditionSetUI(items, mParentControl);
            UIControlExpand.Add(newConditionSetUI);
            mParentControl.Children.Add(newConditionSetUI);
            return newConditionSetUI;
        }

        /// <summary>
        /// Restores one row per saved criterion, in list order; an empty list adds no rows.
        /// Expander registration follows the same first-row rule as CreateConditionSetUI.
        /// </summary>
        internal static void CreateConditionSetUIs(List<string> items, StackPanel mParentControl, List<FilterCriterion> filterCriterion)
        {
            if (UIControlExpand.Count == 0)
            {

                ConditionSetExpand.SetExpander(ConditionSetUI.MCollapseExpand());
            }
            foreach (var item in filterCriterion)
            {
                var newConditionSetUI = new ConditionSetUI(items, mParentControl, item);
                UIControlExpand.Add(newConditionSetUI);
                mParentControl.Children.Add(newConditionSetUI);
            }
        }
        /// <summary>
        /// Copies the upper half's condition index into LevelFilter.Condition. The next handler
        /// does the same for the lower half and RefPlaneFilter.
        /// </summary>
        private void LevelSelectedItemChanged()
        {
            SelectionItemChanged(FilterCriterion.Filter1, UpperConditionInformation);
        }
        private void ReferencePlaneSelectedItemChanged()
        {
            SelectionItemChanged(FilterCriterion.Filter2, LowerConditionInformation);
        }

        /// <summary>
        /// Reloads reference planes and points the upper half's lower combo and its displayed list
        /// at them. It then lets the user pick a plane in the model for the upper title.
        /// </summary>
        [BindableMethod("SelectPlaneT1")]
        public void SelectPlaneT1(Window window)
        {
            GetReferencePlanesFromRevitDocument();
            UpperConditionInformation.RpInformation = RefPlaneFilterItemsView;
            UpperConditionInformation.Information = UpperConditionInformation.RpInformation;
            
            GettingReferencePlane(window, true);
        }
        [BindableMethod("SelectPlaneT2")]
        public void SelectPlaneT2(Window window)
        {
            GetReferencePlanesFromRevitDocument();
            LowerConditionInformation.RpInformation = RefPlaneFilterItemsView;
            LowerConditionInformation.Information = LowerConditionInformation.RpInformation;
            GettingReferencePlane(window, false);
        }


        /// <summary>
        /// After the pick, it looks up the listed plane whose UniqueId maps to the picked element's
        /// id. If the picked element is not listed, for example a vertical plane that
        /// PopualteRPListFromRevit skips, the message is shown and the title is left as it was. On
        /// a match, the chosen half's TitleSelectedItem is set and its notify method runs.
        /// </summary>
        public void GettingReferencePlane(Window window, bool isT1)
        {

            SelectingPlane(window);
            ElementInformation elementDef = RefPlaneFilterItemsView.Find(IsContains);


            if (null == elementDef)
            {
                ShowMessage.Show("Please select a reference plane that is located on the floor level which was assigned.", window, MessageBoxButtons.OK);
                return;
            }

            if (isT1)
            {
                UpperConditionInformation.SelectedInformation = elementDef;
                SelectionInTitle1();
            }
            else
            {
                LowerConditionInformation.SelectedInformation = elementDef;
                SelectionInTitle2();
            }


        }

        /// <summary>
        /// Minimizes the window so the user can pick in the Revit view. PickObject throws when the
        /// pick is cancelled or fails; the exception is written to the trace log and
        /// ElementRefPlane keeps its previous value. The restore comes after the catch, so the
        /// window returns in both cases.
        /// </summary>
        void SelectingPlane(Window window)
        {
            window.WindowState = WindowState.Minimized;
            try
            {

                UIDocument uiDocument = RevitService.CurrentUIApplication.ActiveUIDocument;
                ElementRefPlane = uiDocument.Document.GetElement(uiDocument.Selection.PickObject(ObjectType.Element, new ReferencePlaneSelectionFilter()));
            }
            catch (Exception ex)
            {
                Support.Trace.LogError(ex);
            }
            window.WindowState = WindowState.Normal;
        }
        /// <summary>
        /// Takes this row out of the panel, the static row list and the collection returned by
        /// MCollapseExpand, in that order. An exception is reported rather than thrown, and any
        /// steps already done stay done.
        /// </summary>
        private void RemoveOperation()
        {
            try
            {
                ConditionSetExpand.RemoveConditionSet(MParentControl.Children, ConditionSetUI);
                UIControlExpand.Remove(ConditionSetUI);
                ConditionSetUI.MCollapseExpand().Remove(this);
            }
            catch (Exception ex)
            {
                Support.Trace.LogError(ex);
            }

        }
        #region Help Methods for loading data from Revit File and fill
        //Load from Revit Document
        /// <summary>
        /// this functions help in loading Levels from Revit Document and load into >>> ElementInformation
        /// </summary>
        private void GetLevelsFromRevitDoumnet()
        {
            //Collect All Levels From Revit Document
            new FilteredElementCollector(RevitService.CurrentUIApplication.ActiveUIDocument.Document)
               .OfCategory(BuiltInCategory.OST_Levels).ToElements().Cast<Level>().ToList().ForEach(PopulateLevelsListFromRevit);
        }
        /// <summary>
        /// Empties RefPlaneFilterItemsView, then collects every ReferencePlane in the active
        /// document and hands each one to PopualteRPListFromRevit, which appends it to the list.
        /// </summary>
        private void GetReferencePlanesFromRevitDocument()
        {
            RefPlaneFilterItemsView.Clear();
            //Collect All Reference Plane From Revit Document
            new FilteredElementCollector(RevitService.CurrentUIApplication.ActiveUIDocument.Document)
               .OfClass(typeof(ReferencePlane)).ToElements().Cast<ReferencePlane>().ToList().ForEach(PopualteRPListFromRevit);
        }


        [BindableMethod("TextChangeInTitle1")]
        public void TextChangeInTitle1()
        {
            this.TextChanged(UpperConditionInformation);
        }
        [BindableMethod("TextChangeInTitle2")]
        public void TextChangeInTitle2()
        {
            this.TextChanged(LowerConditionInformation);
        }
        /// <summary>
        /// Title index 0 means levels, and any other index filters the reference-plane list. The
        /// result becomes the list shown under the title box.
        /// </summary>
        private void TextChanged(ConditionInformation conditionInformation)
        {
            if (conditionInformation.SelectedTitle == 0)
            {
                conditionInformation.Information = GetTextChangedContent(conditionInformation, LevelFilterItemsView);
            }
            else
            {
                conditionInformation.Information = GetTextChangedContent(conditionInformation, RefPlaneFilterItemsView);
            }
        }
        /// <summary>
        /// An empty box shows a copy of the full list and closes the expander. Otherwise a name is
        /// kept when it starts with the typed text, ignoring case under the current culture, and
        /// the expander opens only when something matched. Example: with Level 1, LEVEL 2 and Top
        /// Level, typing lev keeps the first two and opens the expander.
        /// </summary>
        private List<ElementInformation> GetTextChangedContent(ConditionInformation ci, List<ElementInformation> elementInformations)
        {
            List<ElementInformation> currentElements;
            if (string.IsNullOrEmpty(ci.FilterText))
            {
                currentElements = new List<ElementInformation>(elementInformations);
                ci.IsDropDownVisible = false;
            }
            else
            {
                var textChangedContent = elementInformations.Where(x => x.Name.StartsWith(ci.FilterText, StringComparison.CurrentCultureIgnoreCase)).ToList();
                currentElements = new List<ElementInformation>(textChangedContent);
                ci.IsDropDownVisible = textChangedContent.Any();
            }

            return currentElements;
        }

        [BindableMethod("SelectionInTitle1")]
        public void SelectionInTitle1()
        {
            this.SelectionInTitle(FilterCriterion.Filter1, UpperConditionInformation);
        }
        [BindableMethod("SelectionInTitle2")]
        public void SelectionInTitle2()
        {
            this.SelectionInTitle(FilterCriterion.Filter2, LowerConditionInformation);
        }

        /// <summary>
        /// Only the comparison changes here; the chosen element and the selection kind are set in
        /// SelectionInTitle.
        /// </summary>
        private void SelectionItemChanged(Filter filter, ConditionInformation conditionInfomation)
        {
            filter.Condition = (LevelValueFilter)conditionInfomation.LevelCondition;

        }

        /// <summary>
        /// This Method help in Searching in Title Combo 
        /// </summary>
        private void SelectionInTitle(Filter filter, ConditionInformation conditionInformation)
        {
            // With no selected item, nothing changes.
            if (conditionInformation.SelectedInformation == null)
            {
                return;
            }
            //changing text Of TextBoxes
            conditionInformation.FilterText = conditionInformation.SelectedInformation.Name;
            //set Expander from Open to Close >>>Related to ListView Inside The Expander
            conditionInformation.IsDropDownVisible = false;
            // The element id comes from the item's UniqueId through UniqueId.GetIdFromString. The
            // title and condition indices are copied too, so the filter matches all three combos
            // at the moment of choice.
            filter.SelectedElementId = UniqueId.GetIdFromString(conditionInformation.SelectedInformation.UniqueId).Value;
            filter.SelectionTye = conditionInformation.SelectedTitle;
            filter.Condition = (LevelValueFilter)conditionInformation.LevelCondition;
        }
        /// <summary>
        /// Predicate for Find: true when the item's UniqueId maps to the picked plane's id. When no
        /// plane has been picked, the id compared is InvalidElementId.
        /// </summary>
        private bool IsContains(ElementInformation elementInfo)

        {
            var elementId = UniqueId.GetIdFromString(elementInfo.UniqueId);
            var refPlaneId = ElementRefPlane == null ? ElementId.InvalidElementId : ElementRefPlane.Id;


            return elementId == refPlaneId;

        }

        /// <summary>
        /// This Method Populate Level from Revit Document into Specfied ElementInformation
        /// </summary>
        /// <param name="level">Level taken from the Revit Document</param>
        private void PopulateLevelsListFromRevit(Level level)
        {

            // Each level becomes an ElementInformation whose selection type is derived from its
            // category, and is appended to the shared level list.
            ElementInformation levelElement = new ElementInformation();
            levelElement.Populate(level);
            levelElement.SelectionTye = level.GetCategory().ToSelectionType();
            LevelFilterItemsView.Add(levelElement);
        }

        /// <summary>
        /// This Method Populate Reference Plans from Revit Document into Specfied ElementInformation
        /// </summary>
        /// <param name="refPlane">Reference plane taken from the Revit Document</param>
        private void PopualteRPListFromRevit(ReferencePlane refPlane)
        {
            // Planes whose normal has a Z component of zero, within DoubleUtils.AlmostEqual, are
            // vertical and are skipped. A plane with normal (0, 0, 1) is horizontal and listed;
            // one with normal (1, 0, 0) is not.
            if (refPlane.Normal.Z.IsAlmostEqual(0))
            {
                return;
            }
            ElementInformation elementInformation = new ElementInformation();
            elementInformation.Populate(refPlane);
            elementInformation.SelectionTye = refPlane.GetCategory().ToSelectionType();
            RefPlaneFilterItemsView.Add(elementInformation);
        }
        #endregion
    }
}
