/*
 * A TextBlock that turns a FormattedText string containing [label](address) markers into inline
 * runs, showing http and https addresses as clickable links. Every change of FormattedText
 * rebuilds Inlines from scratch in the property-changed callback. Clicking a link opens the
 * address through the operating system's shell, and a failure is reported in a message box.
 */
namespace AlneNex.Licensing.UI.CustomControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Navigation;
    using System.Text.RegularExpressions;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;

    public class TextBlockWithHyperlink : TextBlock
    {
        /// <summary>
        /// The lazy .*? keeps each match to one marker: "[a](b) [c](d)" gives two matches, not one
        /// running from the first [ to the last ). It is compiled once and shared by all instances.
        /// </summary>
        private static readonly Regex _linkRegex = new Regex(@"\[(.*?)\]\((.*?)\)", RegexOptions.Compiled);

        /// <summary>
        /// The empty-string default and the change callback keep Inlines in step with
        /// FormattedText.
        /// </summary>
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.Register("FormattedText", typeof(string), typeof(TextBlockWithHyperlink),
                new PropertyMetadata(string.Empty, OnFormattedTextChanged));

        public string FormattedText
        {
            get { return (string)GetValue(FormattedTextProperty); }
            set { SetValue(FormattedTextProperty, value); }
        }

        private static void OnFormattedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBlockWithHyperlink textBlock)
            {
                // Clears first so the new text replaces the previous content rather than being
                // appended to it; a null value leaves the block empty.
                textBlock.Inlines.Clear();
                string? text = e.NewValue as string;
                if (text != null)
                {
                    textBlock.ProcessFormattedText(text);
                }

            }
        }

        /// <summary>
        /// Walks the matches in order and copies the plain text between them as Runs. For "A [b](c)
        /// d" it adds "A ", then "b" as plain text because "c" is not an absolute URI, then " d".
        /// </summary>
        private void ProcessFormattedText(string formattedText)
        {
            int lastIndex = 0;
            foreach (Match match in _linkRegex.Matches(formattedText))
            {
                if (match.Index > lastIndex)
                {
                    string textBeforeLink = formattedText.Substring(lastIndex, match.Index - lastIndex);
                    this.Inlines.Add(new Run(textBeforeLink));
                }

                string linkText = match.Groups[1].Value;
                string url = match.Groups[2].Value;

                    // Only absolute http or https URIs become Hyperlinks; any other scheme, or an
                    // address that does not parse, shows just the label, so no other kind of URI
                    // can be launched from here.
                    if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
                    {
                        if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                        {
                            var hyperlink = new Hyperlink(new Run(linkText)) { NavigateUri = uri };
                            hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
                            this.Inlines.Add(hyperlink);
                        }
                        else
                        {
                            this.Inlines.Add(new Run(linkText));
                        }
                    }
                    else
                    {
                        this.Inlines.Add(new Run(linkText));
                    }
               

                // Skips past the whole marker so its brackets and address never appear as text.
                lastIndex = match.Index + match.Length;
            }

            // Adds the text after the last marker, or the whole string when there are no markers.
            if (lastIndex < formattedText.Length)
            {
                string textAfterLastLink = formattedText.Substring(lastIndex);
                this.Inlines.Add(new Run(textAfterLastLink));
            }
        }

        /// <summary>
        /// A Hyperlink outside a navigation host opens nothing by itself, so this handler starts
        /// the address through the shell, which passes it to the system's registered handler.
        /// Marking the event handled stops further processing even when the start failed.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                var processStartInfo = new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true };
                var process = Process.Start(processStartInfo);
            }
            catch (Exception ex)
            {
                MessageBoxResult result = MessageBox.Show($"Failed to open link: {e.Uri}\n{ex}");
            }
            e.Handled = true;
        }
    }
}
