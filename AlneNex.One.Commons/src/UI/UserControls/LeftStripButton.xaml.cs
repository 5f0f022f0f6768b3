/*
 * Exposes a caption, a strip colour and a command as dependency properties, which the XAML binds
 * to by looking up this UserControl through RelativeSource, so setting them on an instance updates
 * the inner button. Each press of the inner button runs the bound Command and also raises this
 * control's own Click event.
 */
using AlneNex.One.Commons.UI.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AlneNex.One.Commons.UI.UserControls
{
    /// <summary>
    /// Interaction logic for LeftStripButton.xaml
    /// </summary>
    public partial class LeftStripButton : UserControl
    {
        /// <summary>
        /// Raised from btnWithImage_Click with this control as sender, so handlers see the
        /// LeftStripButton rather than the inner Button.
        /// </summary>
        public event RoutedEventHandler Click;
        public LeftStripButton()
        {
            InitializeComponent();
        }


        public static readonly DependencyProperty ButtonContentProperty = DependencyProperty
            .Register(
            "ButtonContent", typeof(string), typeof(LeftStripButton),
            new PropertyMetadata(default(string)));

        public static readonly DependencyProperty StripColorProperty = DependencyProperty
            .Register(
            "StripColor", typeof(Color), typeof(LeftStripButton),
            new PropertyMetadata(default(Color)));


        /// <summary>
        /// Bound to the inner Button's Command, so the command's CanExecute also decides whether
        /// the button is enabled.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty
            .Register(
            "Command", typeof(ICommand), typeof(LeftStripButton),
            new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty ParentWindowProperty = DependencyProperty
            .Register(
            "ParentWindow", typeof(Window), typeof(LeftStripButton),
            new PropertyMetadata(default(Window)));
        public Color StripColor
        {
            get { return (Color)GetValue(StripColorProperty); }
            set { SetValue(StripColorProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public Window ParentWindow
        {
            get { return (Window)GetValue(ParentWindowProperty); }
            set { SetValue(ParentWindowProperty, value); }
        }

        public string ButtonContent
        {
            get { return (string)GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }


        /// <summary>
        /// The null check skips raising when no handler is attached, and handlers get a new
        /// MyEventArgs in place of the RoutedEventArgs the inner button passed.
        /// </summary>
        private void btnWithImage_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, new MyEventArgs());
            }
        }
    }
}
