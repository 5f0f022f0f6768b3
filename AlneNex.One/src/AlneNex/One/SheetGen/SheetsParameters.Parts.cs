/*
 * The rest of SheetsParameters: the window's setup, which attaches the selection behaviours, and
 * the type-ahead of its two lists: letters typed within a second of each other build a prefix, and
 * the first parameter whose name starts with it is selected and brought into view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlneNex.One.SheetGen
{
    public partial class SheetsParameters
    {
        private void setupWindow()
        {
            Init();
        }

        private void lstParams_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is not ListBox listBox || Keyboard.Modifiers != ModifierKeys.None)
                return;
            var text = new KeyConverter().ConvertToString(e.Key);
            if (string.IsNullOrEmpty(text) || text.Length != 1 || !char.IsLetterOrDigit(text[0]))
                return;

            var now = DateTime.Now;
            if (!ReferenceEquals(activeListBox, listBox) || (now - lastPressedKeyTime_NotShortCut).TotalSeconds > 1)
                keyBuffer_NotShortCut = string.Empty;
            activeListBox = listBox;
            activeListItems = listBox.Items.OfType<SelectionParameter>().ToList();
            keyBuffer_NotShortCut += text;
            lastPressedKeyTime_NotShortCut = now;
            lastPressedKey = e.Key;

            var match = activeListItems.FirstOrDefault(MatchesKeyBuffer);
            if (match == null)
                return;
            listBox.SelectedItem = match;
            listBox.ScrollIntoView(match);
            e.Handled = true;
        }
    }
}
