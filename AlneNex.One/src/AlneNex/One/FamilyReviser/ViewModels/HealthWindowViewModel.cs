/*
 * Drives the family update screen for the active document. At construction it gathers the
 * document's family types into FamilyInfoList and hooks its own start, update and finish events to
 * a progress window. The update command raises start, hands the update event to CheckingRunner as
 * a per-step callback, then raises finish. Further commands select the original elements for a
 * row, undo changes through CancelState and toggle failure subscriptions.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.UI.Windows;
using r = AlneNex.One.FamilyReviser.Properties.Resources;
using AlneNex.One.FamilyReviser.UI.UserControls;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.UIBehaviours.Extensions;
using System.Windows;
using AlneNex.One.Commons.Services;
namespace AlneNex.One.FamilyReviser.ViewModels
{
    public partial class HealthWindowViewModel : ProgressModel
    {
        private readonly UIDocument _UIDocument;
        private readonly FamilyTypeManager _collector;
        private readonly CheckingRunner _helper;
        private readonly HealthWindowHost _progressWindow;
        private readonly CancelState _notificationHelper;
        private readonly FailureNotifier _subscriptionHelper;
        private int _progressStepCount;
        private List<FamilyTypeInfo> _familyInfoList;
        #region Events
        public event Action CheckingStarted;
        public event Action<string> CheckingUpdated;
        public event Action CheckingFinished;
        #endregion
        #region Constructor
        /// <param name="uidoc"></param>
        /// <param name="parent"></param>
        /// <param name="healthWindow"></param>
        public HealthWindowViewModel(UIDocument uidoc, Window parent, HealthWindow healthWindow)
        {
            LogHelper.Logger.Enter();
            _UIDocument = uidoc;
            Parent = parent;
            // The collector and runner must exist before Init, because Init collects families with
            // the collector.
            _collector = new FamilyTypeManager(_UIDocument, false);
            _helper = new CheckingRunner(_UIDocument.Document);
            Init();
            _notificationHelper = new CancelState();
            _subscriptionHelper = new FailureNotifier(_UIDocument.Document);

            // The progress window and cancel state are created after Init. This works because the
            // handlers Init attaches use them only once an update runs.
            var parentDialog = parent as MainWindow;
            _progressWindow = new HealthWindowHost(this, healthWindow, parentDialog);
            LogHelper.Logger.Exit();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Each read of these properties builds a new command instance. Update is enabled only
        /// while FamilyInfoList has entries; undo is always enabled.
        /// </summary>
        public CommandBase UpdateModelCommand => new RelayCommand(OnUpdateModelCommand, CanUpdateModelCommand);
        public CommandBase<object> SelectElementsCommand => new RelayCommand<object>(OnSelectElementsCommand, CanSelectElementsCommand);
        public CommandBase UndoCommand => new RelayCommand(OnUndoChangesCommand, _ => true);

        public List<FamilyTypeInfo> FamilyInfoList
        {
            get => _familyInfoList;
            private set
            {
                _familyInfoList = value;
            }
        }
        #endregion
        #region Methods
        private void Init()
        {
            LogHelper.Logger.Enter();
            // FamilyInfoList is null on first construction, so families are collected and handlers
            // attached exactly once here.
            if (FamilyInfoList == null)
            {
                CollectFamilies();
                SubscribeToDocEvents();
            }
            LogHelper.Logger.Exit();
        }

        private void SubscribeToDocEvents()
        {
            CheckingStarted += OnCheckingStarted;
            CheckingUpdated += OnCheckingUpdated;
            CheckingFinished += OnCheckingFinished;
        }

        private void OnCheckingUpdated(string updateInfo)
        {
            // The step counter rises by one for each reported update, so the first report shows
            // step 1.
            _progressStepCount++;
            _progressWindow.UpdateProgress(_progressStepCount, updateInfo);
        }

        private void OnCheckingFinished()
        {
            _progressWindow.UpdateProgress(_progressStepCount);
            // After the final progress update, the cancel state's unmanaged error list is emptied.
            _notificationHelper.CancelRequested = false;
        }

        private void OnCheckingStarted()
        {
            // With the counter reset to 0, the progress value is 0 * 100 / 1 = 0 and the text
            // reads 0%.
            _progressStepCount = 0;
            ProgressValue = (double)(_progressStepCount * 100) / 1;
            ProgressStatus = r.AnalyzingFamilies + " 0%";
            _progressWindow.ShowResults();
        }

        private void CollectFamilies()
        {
            List<FamilySymbol> symbols = _collector.GetFamiliesInDocument(_UIDocument.Document, true);
            List<FamilyTypeInfo> familyInfoList = new List<FamilyTypeInfo>();
            int parsedFamiliesCount = _collector.BuildFamilyTypeInfoList(familyInfoList, symbols);
            _collector.GetCategoriesInActiveView(familyInfoList);
            // The stored list is the result of CloneAndClearCache on the freshly built list.
            this.FamilyInfoList = FamilyTypeInfo.CloneAndClearCache(familyInfoList);
        }

        private bool CanSelectElementsCommand(object o)
        {
            return o is FamilyTypeInfo row && row.ElementsIds.Count > 0;
        }

        private bool CanUpdateModelCommand(object o)
        {
            return FamilyInfoList.Any();
        }

        public void RaiseSubscribeFailures()
        {
            // Both subscribe and unsubscribe return quietly when there is no failure notifier.
            if (_subscriptionHelper == null)
            {
                return;
            }

            _subscriptionHelper.RaiseSubscribeFailures();
        }

        public void RaiseUnsubscribeFailures()
        {
            if (_subscriptionHelper == null)
            {
                return;
            }

            _subscriptionHelper.RaiseUnsubscribeFailures();
        }

        private void OnUpdateModelCommand()
        {
            // The null checks let the command run even with no handlers attached, in which case no
            // progress is shown.
            if (CheckingStarted != null)
            {
                CheckingStarted();
            }
            _helper.UpdateModel(FamilyInfoList, CheckingUpdated, _notificationHelper);
            if (CheckingFinished != null)
            {
                CheckingFinished();
            }
        }

        private void OnSelectElementsCommand(object o)
        {
            Selection sel = _UIDocument.Selection;
            List<ElementId> originalIds = new List<ElementId>();
            // The command parameter is mapped to original element ids. SetElementIds replaces the
            // current Revit selection with them.
            originalIds.AddRange(((FamilyTypeInfo)o).ElementsIds.Select(id => new ElementId(id)));
            sel.SetElementIds(originalIds);
        }

        internal void ApplyFamilyTypes()
        {
            // Exports the current FamilyInfoList to a workbook through FamilyTypeReports.
            FamilyTypeReports.UpdateFamilies(_UIDocument.Document, FamilyInfoList);
        }

        private void OnUndoChangesCommand()
        {
            _notificationHelper.UndoChanges();
        }
        #endregion
    }
}
