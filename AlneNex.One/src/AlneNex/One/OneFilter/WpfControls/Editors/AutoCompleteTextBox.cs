/*
 * A text box that offers suggestions while the user types (written from its callers: the filter's
 * value boxes). The provider is asked for suggestions matching the text; the list drops down under
 * the box, and picking one sets SelectedItem and the text. CustomItemText shows free text when no
 * item is selected.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AlneNex.WpfControls.Editors
{
    public interface ISuggestionProvider
    {
        IEnumerable GetSuggestions(string filter);
    }

    public class AutoCompleteTextBox : TextBox
    {
        private readonly Popup _popup;
        private readonly ListBox _list;
        private bool _selecting;

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(AutoCompleteTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public AutoCompleteTextBox()
        {
            _list = new ListBox();
            _popup = new Popup { Child = _list, PlacementTarget = this, StaysOpen = false };
            _list.SelectionChanged += (s, e) =>
            {
                if (_selecting || _list.SelectedItem == null) return;
                SelectedItem = _list.SelectedItem;
                _popup.IsOpen = false;
            };
        }

        public ISuggestionProvider Provider { get; set; }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Free text shown when no suggestion is selected.
        /// </summary>
        public string CustomItemText
        {
            get => SelectedItem == null ? Text : null;
            set
            {
                if (SelectedItem == null) SetContent(value ?? string.Empty);
            }
        }

        /// <summary>
        /// Puts the text in the box without asking for suggestions.
        /// </summary>
        public void SetContent(string text)
        {
            _selecting = true;
            Text = text;
            _selecting = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_selecting || Provider == null || !IsKeyboardFocusWithin) return;
            if (SelectedItem != null && SelectedItem.ToString() != Text)
                SetValue(SelectedItemProperty, null);
            _list.ItemsSource = Provider.GetSuggestions(Text);
            _popup.IsOpen = _list.HasItems;
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteTextBox)d;
            if (e.NewValue != null)
                box.SetContent(e.NewValue.ToString());
        }
    }
}
