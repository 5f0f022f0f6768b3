/*
 * The room views window's view model: the rooms and spaces of the model and of its loaded links
 * (each with the views the tool made for it), the ones the user picked, whether callouts and
 * sections or elevations are made, and the kept settings of both. CreateViews queues the work on
 * the add-in's external event; when it has run, the grid's statuses are refreshed and anything it
 * could not do is handed to ErrorsReported. The settings windows store what they return on the
 * project information.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.QuickViews.Models.Dto;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.RoomPro.Models;
using AlneNex.RoomPro.UI.Windows;
using AlneNex.RoomPro.ViewModels.Commands;
using Support;
using AppSettings = AlneNex.One.Properties.Settings;

namespace AlneNex.RoomPro.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private readonly Document _document;
        private List<ModelSpatialElement> _selectedElements = new();
        private bool _createCallout;
        private bool _createElevationOrSection;

        public MainWindowViewModel(Document document)
        {
            _document = document;
            var collector = new ElementCollector(document);
            SpatialElements = new ObservableCollection<ModelSpatialElement>(
                collector.CollectModelRooms().Cast<ModelSpatialElement>().Concat(collector.CollectModelSpaces()));
            SectionSettings = SectionAndElevationUserSettingsDto.GetEntity(document.ProjectInformation);
            CalloutSettings = CalloutUserSettingsDto.GetEntity(document.ProjectInformation);
            _createCallout = AppSettings.Default.CreateCallout;
            _createElevationOrSection = AppSettings.Default.CreateElevationOrSection;
        }

        public ObservableCollection<ModelSpatialElement> SpatialElements { get; }

        public List<ModelSpatialElement> SelectedElements
        {
            get => _selectedElements;
            set
            {
                _selectedElements = value ?? new List<ModelSpatialElement>();
                OnPropertyChanged();
                OnPropertyChanged(nameof(Status));
            }
        }

        public string Status => string.Format(LangDictQV.Status, SpatialElements.Count, SelectedElements.Count);

        public bool CreateCallout
        {
            get => _createCallout;
            set => SetProperty(ref _createCallout, value);
        }

        public bool CreateElevationOrSection
        {
            get => _createElevationOrSection;
            set => SetProperty(ref _createElevationOrSection, value);
        }

        public SectionAndElevationUserSettings SectionSettings { get; private set; }

        public CalloutUserSettings CalloutSettings { get; private set; }

        /// <summary>
        /// Raised with (room or space and view kind, message) lines when a run could not do
        /// everything; the window shows them.
        /// </summary>
        public event Action<List<Tuple<string, string>>> ErrorsReported;

        /// <summary>
        /// Asks the user to go on (true) before views that are open get deleted; unset, the run
        /// goes on.
        /// </summary>
        public Func<string, bool> Confirm { get; set; }

        [BindableMethod]
        public void CreateViews()
        {
            if (SelectedElements.Count == 0 || !CreateCallout && !CreateElevationOrSection)
            {
                TaskDialog.Show(PluginInfo2.PluginName, LangDictQV.SelectMessage);
                return;
            }

            var activeViewId = _document.ActiveView?.Id.Value;
            var replaced = SelectedElements.SelectMany(e => (CreateElevationOrSection ? e.SectionElevationViewIds : new List<long>())
                .Concat(CreateCallout ? e.CallOutViewIds : new List<long>()));
            if (activeViewId != null && replaced.Contains(activeViewId.Value) && Confirm != null &&
                !Confirm(LangDictQV.ActiveViewIsOpen + Environment.NewLine + LangDictQV.DoUWantProceed))
            {
                TaskDialog.Show(PluginInfo2.PluginName, LangDictQV.OperationIsCancelled);
                return;
            }

            new CreateViewsCommand
            {
                Elements = SelectedElements.ToList(),
                CreateCallout = CreateCallout,
                CreateElevationOrSection = CreateElevationOrSection,
                SectionSettings = SectionSettings,
                CalloutSettings = CalloutSettings,
                Finished = OnViewsCreated
            }.Raise();
        }

        /// <summary>Keeps new section and elevation settings in the project.</summary>
        public void SaveSectionSettings(SectionAndElevationUserSettings settings)
        {
            SectionSettings = settings;
            new SaveSettingsCommand { SectionSettings = settings }.Raise();
        }

        /// <summary>Keeps new callout settings in the project.</summary>
        public void SaveCalloutSettings(CalloutUserSettings settings)
        {
            CalloutSettings = settings;
            new SaveSettingsCommand { CalloutSettings = settings }.Raise();
        }

        [BindableMethod]
        public void OpenSectionSettings()
        {
            var viewModel = new SectionsSettingsViewModel(SectionSettings, ApplicationAgent.Instance.DataManager.ModelData);
            if (new SectionsAndElevationsSettingsWindow(viewModel).ShowDialog() == true && viewModel.Result != null)
                SaveSectionSettings(viewModel.Result);
        }

        [BindableMethod]
        public void OpenCalloutSettings()
        {
            var viewModel = new CalloutsSettingsViewModel(CalloutSettings, ApplicationAgent.Instance.DataManager.ModelData);
            var window = new CalloutSettingsWindow(viewModel);
            viewModel.Window = window;
            if (window.ShowDialog() == true && viewModel.Result != null)
                SaveCalloutSettings(viewModel.Result);
        }

        private void OnViewsCreated(CreateViewsCommand command)
        {
            AppSettings.Default.CreateCallout = CreateCallout;
            AppSettings.Default.CreateElevationOrSection = CreateElevationOrSection;
            if (command.Reports.Count > 0)
                ErrorsReported?.Invoke(command.Reports.Select(r => r.ToReportItem()).ToList());
        }
    }
}
