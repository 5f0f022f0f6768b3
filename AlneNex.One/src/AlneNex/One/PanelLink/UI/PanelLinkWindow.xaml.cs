/*
 * The PanelLink window: lists the panel schedules and runs the view model's Export and Sync.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.PanelLink.ViewModels;

namespace AlneNex.One.PanelLink.UI
{
    public partial class PanelLinkWindow : AlneNexWindow
    {
        public PanelLinkWindow(PanelLinkViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
