/*
 * Code-behind for the failed-trial view; it only loads its markup and adds nothing to
 * BaseUserControl.
 */
namespace AlneNex.Licensing.UI.Views.UserControls
{
    /// <summary>
    /// Interaction logic for TrialFailUserControl.xaml
    /// </summary>
    public partial class TrialFailUserControl : BaseUserControl
    {
        public TrialFailUserControl()
        {
            InitializeComponent();
        }
    }
}
