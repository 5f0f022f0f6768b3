/*
 * The Levels tab (written from the main window that hosts it): the elements between two levels or
 * reference planes, filtered by category and by filter sets, through LevelsFeatureViewModel. The
 * filter sets' panel starts with one set (a profile rebuilds the sets on it), with the Filter and
 * Clear buttons of the view model under it, then the categories to check and the grid of the checked
 * categories' element groups. Its profile is the view model's template written as XML.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Xml.Serialization;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;
using AlneNex.One.OneFilter.UI.Windows;

namespace TwoLevel
{
    public partial class TwoLevelUI : UserControl
    {
        private readonly LevelsFeatureViewModel viewModel;

        public TwoLevelUI(UIDocument uiDoc, UI_MainWindow window)
        {
            InitializeComponent();
            FilterSetViewModel.CreateFilterSetUi(new List<string> { "Level", "ReferencePlane" }, FilterSetsPanel);
            viewModel = new LevelsFeatureViewModel(uiDoc, window, FilterSetsPanel);
            DataContext = viewModel;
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
