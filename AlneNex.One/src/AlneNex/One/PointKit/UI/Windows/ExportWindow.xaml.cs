/*
 * Code-behind of the export window for one point cloud: an ExportWindowViewModel for the cloud is
 * the binding source, and the window closes when the view model raises Cancel, which it does once
 * a file name is chosen, or when Cancel is pressed.
 */
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.PointKit.ViewModels;
using Support;

namespace AlneNex.One.PointKit.UI.Windows
{
    public partial class ExportWindow : AlneNexWindow
    {
        public ExportWindow(PointCloudInstance pointCloudInstance)
        {
            LoggerInstance = PluginContext.LoggerInstance;
            InitializeComponent();
            PluginName = PluginContext.PluginName;
            PluginVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ExportWindowVM = new ExportWindowViewModel(pointCloudInstance);
            ExportWindowVM.Cancel += Close;
            DataContext = ExportWindowVM;
        }

        public ExportWindowViewModel ExportWindowVM { get; }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
