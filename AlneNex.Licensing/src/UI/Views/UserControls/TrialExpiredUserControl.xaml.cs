/*
 * Code-behind for the expired-trial view; it only loads its markup and adds nothing to
 * BaseUserControl.
 */
namespace AlneNex.Licensing.UI.Views.UserControls
{
    /// <summary>
    /// Interaction logic for TrialExpiredUserControl.xaml
    /// </summary>
    public partial class TrialExpiredUserControl : BaseUserControl
    {
        public TrialExpiredUserControl()
        {
            InitializeComponent();
        }
    }
}
