/*
 * Edits the prefix, suffix and find/replace texts of a ModifyInfo passed in by the caller. The
 * boxes are seeded from that object, and every text change is mirrored into a separate working
 * copy. Only OK writes that copy back into the caller's object and sets Flag. Cancel and closing
 * leave the caller's object untouched, and Clear empties the boxes without closing.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for Modify.xaml
    /// </summary>
    public partial class Modify : AlneNexWindow
    {
        #region Fields 

        ModifyInfo _mod;
        /// <summary>
        /// Working copy that the boxes write into, kept apart from _mod so that edits reach the
        /// caller only through OK.
        /// </summary>
        readonly ModifyInfo editedmodfy = new ModifyInfo();

        #endregion

        #region Constructor 
       
        public Modify(ModifyInfo modifyInfo)
        {
            InitializeComponent();
            _mod = modifyInfo;
            // Each assignment raises that box's TextChanged handler, which copies the starting
            // value into editedmodfy. A value that leaves a box empty raises no change, so that
            // field keeps whatever the new ModifyInfo held.
            this.SuffixBox.Text = _mod.Suffix;
            this.PrefixBox.Text = _mod.Prefix;
            this.ReplaceBox.Text = _mod.Replace;
            this.WithBox.Text = _mod.With;
        }

        #endregion

        #region Onclik Events 

        //To Close
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        // Txt Changed At Sufix
        private void txtSufix_TextChanged(object sender, TextChangedEventArgs e)
        {
            editedmodfy.Suffix = SuffixBox.Text;
        }

        // Txt Changed At Prefix
        private void txtPrefix_TextChanged(object sender, TextChangedEventArgs e)
        {
            editedmodfy.Prefix = PrefixBox.Text;
        }
        private void txtReplace_TextChanged(object sender, TextChangedEventArgs e)
        {
            editedmodfy.Replace = ReplaceBox.Text;
        }
        private void txtWith_TextChanged(object sender, TextChangedEventArgs e)
        {
            editedmodfy.With = WithBox.Text;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Accepts when Prefix, Suffix or Replace is non-empty; With alone does not count. For
            // example, a dialog with only With filled sets Flag false and leaves _mod as it was.
            if (!(PrefixBox.Text == ""
                   && SuffixBox.Text == ""
                   && ReplaceBox.Text == ""))
            {
                Flag = true;
                // to edit mod cash			
                _mod.Prefix = editedmodfy.Prefix;
                _mod.Suffix = editedmodfy.Suffix;
                _mod.Replace = editedmodfy.Replace;
                _mod.With = editedmodfy.With;
            }
            else
            {
                Flag = false;
            }

            Close();
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            SuffixBox.Text = string.Empty;
            PrefixBox.Text = string.Empty;
            ReplaceBox.Text = string.Empty;
            WithBox.Text = string.Empty;
            Keyboard.Focus(this);
        }
        #endregion
        // Preview Text Input In Suffix && Prefix && With
        private void txtPrefix_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks typed characters the validator rejects. ReplaceBox has no such handler, so
            // the find text takes any characters.
            if (ParamNameValidation.IsNotInValidParamName(e.Text))
                e.Handled = true;
        }
        private void txtSufix_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (ParamNameValidation.IsNotInValidParamName(e.Text))
                e.Handled = true;
        }
        private void txtWith_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (ParamNameValidation.IsNotInValidParamName(e.Text))
                e.Handled = true;
        }
    }
}
