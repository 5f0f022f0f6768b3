/*
 * The room views tool's session: the document it works on, the model data its settings offer
 * (DataManager) and the hook that hands a view model's commands to its window (UIManager). The
 * command starts it with the active document each time it runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ViewModels;
using AlneNex.RoomPro.Models;
using AlneNex.RoomPro.UI.Controls;
using Support;

namespace AlneNex.RoomPro
{
    public sealed class ApplicationAgent
    {
        private static ApplicationAgent _instance;

        private ApplicationAgent()
        {
        }

        public static ApplicationAgent Instance => _instance ??= new ApplicationAgent();

        public Document Document { get; private set; }

        public DataManager DataManager { get; } = new DataManager();

        public UIManager UIManager { get; } = new UIManager();

        public void Initialize(Document document)
        {
            Document = document;
            DataManager.Load(document);
        }
    }

    /// <summary>
    /// What the settings tabs offer, read from the document when the tool starts.
    /// </summary>
    public sealed class ModelData
    {
        public List<ModelObject> SectionTypes { get; set; } = new();
        public List<ModelObject> ElevationTypes { get; set; } = new();
        public List<ModelObject> CalloutTypes { get; set; } = new();
        public List<ModelObject> Phases { get; set; } = new();
        public List<ViewTemplate> SectionViewTemplates { get; set; } = new();
        public List<ViewTemplate> CalloutViewTemplates { get; set; } = new();
        public List<NamingParameter> NamingParameters { get; set; } = new();
        public List<string> ViewParameterNames { get; set; } = new();
    }

    public sealed class DataManager
    {
        public ModelData ModelData { get; private set; }

        internal void Load(Document document)
        {
            var collector = new ElementCollector(document);
            ModelData = new ModelData
            {
                SectionTypes = ToModelObjects(collector.CollectViewTypes(ViewFamily.Section)),
                ElevationTypes = ToModelObjects(collector.CollectViewTypes(ViewFamily.Elevation)),
                CalloutTypes = ToModelObjects(collector.CollectViewTypes(ViewFamily.FloorPlan).Concat(collector.CollectViewTypes(ViewFamily.Detail))),
                Phases = ToModelObjects(collector.CollectPhases()),
                SectionViewTemplates = collector.CollectSectionModelViewTemplates().ToList(),
                CalloutViewTemplates = collector.CollectCalloutModelViewTemplates().ToList(),
                NamingParameters = collector.CollectSpatialElementNamingParameters()
                    .Concat(collector.GetProjectInformation().Select(p => new NamingParameter(p, Enums.NamingParameterType.ProjectParameter))).ToList(),
                ViewParameterNames = collector.CollectViewParameters().Select(p => p.Definition.Name).Distinct().ToList()
            };
        }

        /// <summary>
        /// The model data a settings tab shows; none before the tool has read a document.
        /// </summary>
        public bool TryGetModelData(SettingsTab settingsTab, out ModelData modelData)
        {
            modelData = ModelData;
            return settingsTab != null && modelData != null;
        }

        private static List<ModelObject> ToModelObjects(IEnumerable<Element> elements) =>
            elements.Select(e => new ModelObject { Name = e.Name, Id = e.Id.Value }).ToList();
    }

    public sealed class UIManager
    {
        /// <summary>
        /// Puts the view model's commands into the window's resources under their names, so the
        /// window's controls reach them (and their use can be tracked there).
        /// </summary>
        public void EncapsulateCommands(ViewModelBase viewModel, FrameworkElement window)
        {
            foreach (var command in viewModel.Commands)
                window.Resources[command.Key] = command.Value;
        }
    }
}
