/*
 * A TextBlock that renders its FormattedText as plain text mixed with links written as
 * [text](target). Each change of FormattedText clears the Inlines and rebuilds them by scanning
 * the string with one regex. Text between matches becomes Run elements. Each match becomes a
 * Hyperlink when its target is an absolute http or https URI, and plain text otherwise. Clicking a
 * hyperlink opens its URI through the shell, and a failure is reported in a message box.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace AlneNex.Licensing.UI.CustomControls
{
    /// <summary>
    /// Defines the <see cref="TextBlockWithHyperlink" />
    /// </summary>
    public class TextBlockWithHyperlink : TextBlock
    {
        /// <summary>
        /// The lazy groups stop at the first closing bracket and the first closing parenthesis, so
        /// "[a](b) and [c](d)" gives two matches rather than one spanning both; the static compiled
        /// instance is shared by every control.
        /// </summary>
        private static readonly Regex _linkRegex = new Regex(@"\[(.*?)\]\((.*?)\)", RegexOptions.Compiled);



        public TextBlockWithHyperlink()
        {
        }


        public string FormattedText
        {
            get => (string)GetValue(FormattedTextProperty);
            set => SetValue(FormattedTextProperty, value);
        }

               /// <summary>
               /// The FormattedTextProperty
               /// </summary>
               public static readonly DependencyProperty FormattedTextProperty =
                   DependencyProperty.Register(
                       nameof(FormattedText),
                       typeof(string),
                       typeof(TextBlockWithHyperlink),
                       new PropertyMetadata(string.Empty, OnFormattedTextChanged));

        /// <summary>
        /// The OnFormattedTextChanged
        /// </summary>
        /// <param name="d">The d<see cref="DependencyObject"/></param>
        /// <param name="e">The e<see cref="DependencyPropertyChangedEventArgs"/></param>
        private static void OnFormattedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBlockWithHyperlink control)
            {
                // Clearing first makes a new value replace the old content; a null value leaves
                // the block empty.
                control.Inlines.Clear();

                if (e.NewValue is string newValue)
                {
                    control.AddFormattedInlines(newValue);
                }
            }
        }

        private void AddFormattedInlines(string text)
        {
            // Index marks the end of text already emitted. For "Go [here](x) now" the match starts
            // at 3, so "Go " is added; x is not an absolute http URI, so "here" is plain text.
            // Index then moves to 3+9=12, and " now" is added after the loop.
            int Index = 0;
            foreach (Match Match in _linkRegex.Matches(text))
            {
                if (Match.Index > Index)
                {
                    var Data_ = text.Substring(Index, Match.Index - Index);
                    Inlines.Add(new Run(Data_));
                }

                var LinkText = Match.Groups[1].Value;

                // Other schemes such as file or mailto go to the else branch, so only the link
                // text is shown and the target is dropped.
                if (Uri.TryCreate(Match.Groups[2].Value, UriKind.Absolute, out Uri uri) &&
                    (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    var Data = new Run(LinkText);
                    var hyperlink = new Hyperlink(Data) { NavigateUri = uri };
                    hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
                    Inlines.Add(hyperlink);
                }
                else
                {
                    // If the URI is invalid or not HTTP/HTTPS, add as plain text
                    Inlines.Add(new Run(LinkText));
                }
                // Update the index to continue after this match
                Index = Match.Index + Match.Length;
            }

            if (Index < text.Length)
            {
                var RemainingText = text.Substring(Index);
                Inlines.Add(new Run(RemainingText));
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName = e.Uri.AbsoluteUri,
                    UseShellExecute = true
                };
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to open link: " + e.Uri.AbsoluteUri + "\n" + ex.Message);
            }
            // Marking the event handled ends its processing once the shell launch has been
            // attempted, whether or not it succeeded.
            e.Handled = true;
        }


    }
}
