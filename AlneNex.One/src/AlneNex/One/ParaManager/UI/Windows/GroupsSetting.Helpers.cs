/*
 * The rest of the group dialog: its messages, and the small helpers of its handlers (the typed
 * text, the mark that a box is to be validated, the name two groups are compared by). Written
 * from the dialog's code.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.LanDict.Language;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>The dialog's messages: a group name empty or taken.</summary>
    internal static class LanguageManager
    {
        internal static LangText EmptyContainMessage => new LangText(LangDictPM.GroupNameCannotBeEmpty);
        internal static LangText SameNameExists => new LangText(LangDictPM.ExistingGroupWithSameName);
    }

    /// <summary>The data context the dialog has until its view model is made.</summary>
    internal static class WindowVisibilitys
    {
        internal static Visibility Value => Visibility.Visible;
    }

    internal static class GroupsSettingExtensions
    {
        internal static string GetText(this TextBox textBox) => textBox.Text;

        /// <summary>Marks the box as one whose text the dialog validates (its Tag "1").</summary>
        internal static void SetTextBoxValidation(this FrameworkElement element) => element.Tag = "1";

        /// <summary>The name a group is compared by.</summary>
        internal static string GetCmbName(this string name) => name.PrepareParameterName();
    }
}
