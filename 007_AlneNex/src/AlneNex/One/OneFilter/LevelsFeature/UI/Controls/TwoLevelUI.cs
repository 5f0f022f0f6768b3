/*
 * The Levels tab (written from the main window that hosts it): the elements between two levels or
 * reference planes, filtered by category and by filter sets, through LevelsFeatureViewModel. The
 * panel starts with one filter set (a profile rebuilds the sets on it), with the Filter and Clear
 * buttons of the view model under it. Its profile is the view model's template written as XML.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;
using AlneNex.One.OneFilter.UI.Windows;

namespace TwoLevel
{
    public class TwoLevelUI : UserControl
    {
        private readonly LevelsFeatureViewModel viewModel;

        public TwoLevelUI(UIDocument uiDoc, UI_MainWindow window)
        {
            var panel = new StackPanel();
            FilterSetViewModel.CreateFilterSetUi(new List<string> { "Level", "ReferencePlane" }, panel);
            viewModel = new LevelsFeatureViewModel(uiDoc, window, panel);
            DataContext = viewModel;
            var filter = new Button { Content = "Filter" };
            filter.SetBinding(ButtonBase.CommandProperty, nameof(LevelsFeatureViewModel.FilterElements));
            var clear = new Button { Content = "Clear" };
            clear.SetBinding(ButtonBase.CommandProperty, nameof(LevelsFeatureViewModel.ClearFilters));
            Content = new StackPanel { Children = { panel, filter, clear } };
        }

        public void UpdateAvailableTags() => viewModel.LevelsElementsOptionChanged();

        public void Apply() => viewModel.Isolate();

        public void Reset(bool resetViewMode) => viewModel.Reset(resetViewMode);

        public string FilterState() => Write(viewModel.AddProfile());

        public string Save() => Write(viewModel.SaveProfile());

        public void LoadProfileSettings(string settings)
        {
            if (string.IsNullOrEmpty(settings))
                return;
            using var reader = new StringReader(settings);
            viewModel.ProfileChanged((LevelControlTemplateInfo)new XmlSerializer(typeof(LevelControlTemplateInfo)).Deserialize(reader));
        }

        private static string Write(LevelControlTemplateInfo info)
        {
            using var writer = new StringWriter();
            new XmlSerializer(typeof(LevelControlTemplateInfo)).Serialize(writer, info);
            return writer.ToString();
        }
    }
}
