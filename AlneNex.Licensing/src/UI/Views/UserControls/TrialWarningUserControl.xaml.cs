/*
 * Code-behind for the trial warning view; it only loads its markup and adds nothing to
 * BaseUserControl.
 */
namespace AlneNex.Licensing.UI.Views.UserControls
{
    /// <summary>
    /// Interaction logic for TrialWarningUserControl.xaml
    /// </summary>
    public partial class TrialWarningUserControl : BaseUserControl
    {
        public TrialWarningUserControl()
        {
            InitializeComponent();
        }
    }
}
