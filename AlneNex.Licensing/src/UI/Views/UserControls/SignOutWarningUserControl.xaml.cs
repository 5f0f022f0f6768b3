/*
 * Code-behind for the sign-out warning view; it only loads its markup and adds nothing to
 * BaseUserControl.
 */
namespace AlneNex.Licensing.UI.Views.UserControls
{
    /// <summary>
    /// Interaction logic for SignOutWarningUserControl.xaml
    /// </summary>
    public partial class SignOutWarningUserControl : BaseUserControl
    {
        public SignOutWarningUserControl()
        {
            InitializeComponent();
        }
    }
}
