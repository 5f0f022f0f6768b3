/*
 * The view models of the two settings windows. Each holds its tabs' view models; Apply asks every
 * tab for its settings and, when none has errors, gathers them into the settings the window was
 * opened for (Result). The window's Save applies and closes; Cancel closes without a result. When
 * a tab loads it is tied to its view model, and the naming tab starts checking its compass values.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.ViewModel;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.RoomPro.Models;
using AlneNex.RoomPro.UI.Controls;
using AlneNex.RoomPro.UI.Windows;

namespace AlneNex.RoomPro.ViewModels
{
    public abstract class SettingsWindowViewModel : ValidationViewModelBase
    {
        public abstract IReadOnlyList<SettingsTabViewModel> Tabs { get; }

        /// <summary>
        /// Set when the window closes; the window's owner keeps its settings when it is true.
        /// </summary>
        public bool? DialogResult { get; private set; }

        public abstract bool Apply();

        /// <summary>The open window (kept untyped, so the view model runs without one).</summary>
        protected object OpenWindow { get; set; }

        public override bool Validate(string propertyName, object value) => true;

        internal void InitializeTab(SettingsTab settingsTab)
        {
            var tabViewModel = Tabs.FirstOrDefault(t => ReferenceEquals(t, settingsTab.DataContext));
            if (tabViewModel == null) return;
            tabViewModel.SettingsTab = settingsTab;
            if (tabViewModel is SectionNamingConfigurationTabViewModel naming) naming.CardinalDirections.SetLoaded(true);
        }

        [BindableMethod]
        public void Save()
        {
            if (!Apply()) return;
            DialogResult = true;
            if (OpenWindow != null) CloseWindow();
        }

        [BindableMethod]
        public void Cancel()
        {
            DialogResult = false;
            if (OpenWindow != null) CloseWindow();
        }

        private void CloseWindow() => ((System.Windows.Window)OpenWindow).DialogResult = DialogResult;

        protected T Get<T>(SettingsTabViewModel tab) where T : class => tab.TryGetModelSettings(out var settings) ? settings as T : null;
    }

    public class SectionsSettingsViewModel : SettingsWindowViewModel
    {
        public SectionsSettingsViewModel(SectionAndElevationUserSettings settings, ModelData data)
        {
            ViewTab = new SectionViewTabViewModel(settings.SectionViewSettings, data);
            NamingTab = new SectionNamingConfigurationTabViewModel(settings.SectionNamingConfigurationSettings, data, this);
            ParametersTab = new ParametersTabViewModel(settings.ParametersSettings, data);
        }

        public SectionsAndElevationsSettingsWindow Window { get => (SectionsAndElevationsSettingsWindow)OpenWindow; set => OpenWindow = value; }

        public SectionViewTabViewModel ViewTab { get; }
        public SectionNamingConfigurationTabViewModel NamingTab { get; }
        public ParametersTabViewModel ParametersTab { get; }
        public override IReadOnlyList<SettingsTabViewModel> Tabs => new SettingsTabViewModel[] { ViewTab, NamingTab, ParametersTab };

        public SectionAndElevationUserSettings Result { get; private set; }

        public override bool Apply()
        {
            var view = Get<SectionViewSettings>(ViewTab);
            var naming = Get<SectionNamingConfigurationSettings>(NamingTab);
            var parameters = Get<ParametersSettings>(ParametersTab);
            if (view == null || naming == null || parameters == null) return false;
            Result = new SectionAndElevationUserSettings { SectionViewSettings = view, SectionNamingConfigurationSettings = naming, ParametersSettings = parameters };
            return true;
        }

        /// <summary>The naming tab is taller while it shows the compass values.</summary>
        internal void ApplyWindowHeight(bool doCardinal)
        {
            if (OpenWindow != null) ApplyHeight(doCardinal);
        }

        private void ApplyHeight(bool doCardinal) => Window.ApplyWindowHeight(doCardinal);
    }

    public class CalloutsSettingsViewModel : SettingsWindowViewModel
    {
        public CalloutsSettingsViewModel(CalloutUserSettings settings, ModelData data)
        {
            ViewTab = new CalloutViewTabViewModel(settings.CalloutViewSettings, data);
            NamingTab = new NamingTabViewModel(settings.NamingConfigurationSettings, data);
            ParametersTab = new ParametersTabViewModel(settings.ParametersSettings, data);
        }

        public CalloutSettingsWindow Window { get => (CalloutSettingsWindow)OpenWindow; set => OpenWindow = value; }

        public CalloutViewTabViewModel ViewTab { get; }
        public NamingTabViewModel NamingTab { get; }
        public ParametersTabViewModel ParametersTab { get; }
        public override IReadOnlyList<SettingsTabViewModel> Tabs => new SettingsTabViewModel[] { ViewTab, NamingTab, ParametersTab };

        public CalloutUserSettings Result { get; private set; }

        public override bool Apply()
        {
            var view = Get<CalloutViewSettings>(ViewTab);
            var naming = Get<NamingConfigurationSettings>(NamingTab);
            var parameters = Get<ParametersSettings>(ParametersTab);
            if (view == null || naming == null || parameters == null) return false;
            Result = new CalloutUserSettings { CalloutViewSettings = view, NamingConfigurationSettings = naming, ParametersSettings = parameters };
            return true;
        }
    }
}
