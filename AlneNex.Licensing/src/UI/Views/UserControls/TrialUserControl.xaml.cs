/*
 * Code-behind for the trial view; it only loads its markup and adds nothing to BaseUserControl.
 */
namespace AlneNex.Licensing.UI.Views.UserControls
{
    /// <summary>
    /// Interaction logic for TrialUserControl.xaml
    /// </summary>
    public partial class TrialUserControl : BaseUserControl
    {
        public TrialUserControl()
        {
            InitializeComponent();
        }
    }
}
