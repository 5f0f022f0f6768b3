/*
 * Modal message dialog whose buttons are chosen by a MessageBoxButtons value: OK alone, OK and
 * Cancel, Cancel alone, or Yes and No. Every constructor fills the text, optionally a fixed text
 * width and a Cancel label, then calls DesignForButton to switch button visibility. Each click
 * records a MessageResult, sets the dialog result and closes. The static Show overloads build the
 * dialog, optionally set its owner, and return true for OK or Yes.
 */
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.Commons;
using System.Windows;
using MessageBoxResult = AlneNex.One.Commons.Enums.MessageBoxResult;

namespace AlneNex.One.Commons.UI.Windows
{
    /// <summary>
    /// Interaction logic for ShowMessage.xaml
    /// </summary>
    public partial class ShowMessage : AlneNexWindow
    {
        /// <summary>
        /// Backing field for MessageResult; until a button is clicked it holds the enum's default
        /// value.
        /// </summary>
        MessageBoxResult messageResult;

        public ShowMessage(string content, MessageBoxButtons messageBoxButton = MessageBoxButtons.OK)
        {
            this.InitializeComponent();
            this.contentTextBlock.Text = content;
            this.DesignForButton(messageBoxButton);
        }

        public ShowMessage(string content, double width, MessageBoxButtons messageBoxButton = MessageBoxButtons.OK)
        {
            this.InitializeComponent();
            this.contentTextBlock.Width = width;
            this.contentTextBlock.Text = content;
            this.DesignForButton(messageBoxButton);
        }

        public ShowMessage(string content, string buttonContent, MessageBoxButtons messageBoxButton = MessageBoxButtons.OK)
        {
            this.InitializeComponent();
            this.contentTextBlock.Text = content;
            // Relabels the Cancel button, which is visible only when the buttons are OKCancel or
            // Cancel.
            this.cancelButton.Content = buttonContent;
            this.DesignForButton(messageBoxButton);
        }

        public ShowMessage(string content, string buttonContent, double width, MessageBoxButtons messageBoxButton = MessageBoxButtons.OK)
        {
            this.InitializeComponent();
            this.contentTextBlock.Width = width;
            this.contentTextBlock.Text = content;
            this.cancelButton.Content = buttonContent;
            this.DesignForButton(messageBoxButton);
        }

        /// <summary>
        /// Hides a same-named base member so callers get this dialog's own result enum.
        /// </summary>
        public new MessageBoxResult MessageResult
        {
            get { return messageResult; }
            set { messageResult = value; }
        }

        //Configure the window to show buttons determined by the messageBoxButton parameter
        private void DesignForButton(MessageBoxButtons messageBoxButton)
        {
            // OK needs no branch: the markup already shows only the OK button. Any value not
            // matched below also leaves that layout.
            if (messageBoxButton == MessageBoxButtons.OKCancel)
            {
                this.cancelButton.Visibility = Visibility.Visible;
                return;
            }
            if (messageBoxButton == MessageBoxButtons.YesNo)
            {
                // Both panels share one grid cell; hiding the left one keeps its space reserved,
                // so the Yes/No pair takes the same place.
                this.leftPanel.Visibility = Visibility.Hidden;
                this.rightPanel.Visibility = Visibility.Visible;
                return;
            }
            if (messageBoxButton == MessageBoxButtons.Cancel)
            {
                // Collapsed, unlike Hidden, frees the OK button's space so Cancel sits alone at
                // the right edge.
                this.okButton.Visibility = Visibility.Collapsed;
                this.cancelButton.Visibility = Visibility.Visible;
                return;
            }
        }

        //Cancel button click event handler
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel and No both report false, so callers of Show can tell them apart only through
            // MessageResult.
            HandleButtonClick(false, MessageBoxResult.Cancel);
        }

        //Ok button click event handler
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            HandleButtonClick(true, MessageBoxResult.OK);
        }

        //Yes button click event handler
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            HandleButtonClick(true, MessageBoxResult.Yes);
        }

        //No button click event handler
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            HandleButtonClick(false, MessageBoxResult.No);
        }

        //Handle actions when a button is clicked
        private void HandleButtonClick(bool? dialogResult, MessageBoxResult messageResult)
        {
            this.MessageResult = messageResult;
            // DialogResult can be set only on a window opened with ShowDialog; the visibility
            // check and the catch let Close still run when the window was opened another way.
            if (this.IsVisible)
            {
                try
                {
                    this.DialogResult = dialogResult;
                }
                catch
                {
                   
                }
               
            }
            // Setting DialogResult already closes a modal window; this call closes the window when
            // it was shown modelessly or setting the result failed.
            this.Close();
        }

        public static bool Show(string content)
        {
            // Value is true only after OK or Yes.
            return new ShowMessage(content, MessageBoxButtons.OK).ShowDialog().Value;
        }

        public static bool Show(string content, MessageBoxButtons messageBoxButton)
        {
            return new ShowMessage(content, messageBoxButton).ShowDialog().Value;
        }
        public static bool Show(string content, double width)
        {
            return new ShowMessage(content, width, MessageBoxButtons.OK).ShowDialog().Value;
        }

        public static bool Show(string content, DependencyObject window)
        {
            ShowMessage dialog = new ShowMessage(content, MessageBoxButtons.OK);
            // The owner is set before ShowDialog, which blocks until the dialog closes.
            dialog.SetParentWindow(window);
            return dialog.ShowDialog().Value;
        }

        public static bool Show(string content, DependencyObject window, MessageBoxButtons messageBoxButton)
        {
            ShowMessage dialog = new ShowMessage(content, messageBoxButton);
            dialog.SetParentWindow(window);
            return dialog.ShowDialog().Value;
        }
        public static bool Show(string content, DependencyObject window, double width)
        {
            // Convenience overloads like this one fill in OK as the button set and forward to the
            // fuller overload.
            return Show(content, window, width, MessageBoxButtons.OK);
        }
        public static bool Show(string content, DependencyObject window, double width, MessageBoxButtons messageBoxButton)
        {
            ShowMessage dialog = new ShowMessage(content, width, messageBoxButton);
            dialog.SetParentWindow(window);
            return dialog.ShowDialog().Value;
        }
        public static bool Show(string content, string buttonContent, double width)
        {
            return Show(content, buttonContent, width, MessageBoxButtons.OK);
        }

        public static bool Show(string content, string buttonContent, double width, MessageBoxButtons messageBoxButton)
        {
            return new ShowMessage(content, buttonContent, width, messageBoxButton).ShowDialog().Value;
        }

        public static bool Show(string content, string buttonContent, DependencyObject window, double width)
        {
            return Show(content, buttonContent, window, width, MessageBoxButtons.OK);
        }

        public static bool Show(string content, string buttonContent, DependencyObject window, double width, MessageBoxButtons messageBoxButton)
        {
            ShowMessage dialog = new ShowMessage(content, buttonContent, width, messageBoxButton);
            dialog.SetParentWindow(window);
            return dialog.ShowDialog().Value;
        }
    }
}
