/*
 * Code-behind for the trial-started view; it only loads its markup and adds nothing to
 * BaseUserControl.
 */
namespace AlneNex.Licensing.UI.Views.UserControls
{
    /// <summary>
    /// Interaction logic for TrialSuccessUserControl.xaml
    /// </summary>
    public partial class TrialSuccessUserControl : BaseUserControl
    {
        public TrialSuccessUserControl()
        {
            InitializeComponent();
        }
    }
}
