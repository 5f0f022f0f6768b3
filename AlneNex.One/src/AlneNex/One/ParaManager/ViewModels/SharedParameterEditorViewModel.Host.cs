/*
 * The rest of SharedParameterEditorViewModel: the host window it shows its dialogs over, whether
 * export is on, the status label under the names the windows set it by, the calls the editor
 * control and the windows make, and the entries kept for the next opening of the editor. Beside
 * it, the names the view model reads its texts, groups and icon through. Written from those
 * callers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Core.Models;

namespace AlneNex.One.ParaManager.ViewModels
{
    public partial class SharedParameterEditorViewModel
    {
        private Window _hostWindow;
        private bool _exportEnabled;

        private void SetHostWindow(Window window) => _hostWindow = window;

        private Window GetView() => _hostWindow;

        /// <summary>Whether the editor holds entries that can be written to a file.</summary>
        public bool ExportEnabled
        {
            get => _exportEnabled;
            set
            {
                _exportEnabled = value;
                OnPropertyChanged(nameof(ExportEnabled));
            }
        }

        /// <summary>The status label, as the model window names it.</summary>
        public TextBlock MessageTextBlock
        {
            get => StatusLabel;
            set => StatusLabel = value;
        }

        /// <summary>The status label, as the family window names it.</summary>
        public TextBlock StatusTextBlock
        {
            get => StatusLabel;
            set => StatusLabel = value;
        }

        /// <summary>The windows' Save As button: writes the ticked entries to a file.</summary>
        public void SaveAsCommand() => Export();

        public void SaveAs() => Export();

        public void ApplyTextSearch() => Search();

        /// <summary>Shows the entries the editor held when it was last closed in this session.</summary>
        public void InitFromCache()
        {
            var kept = sp_edit.SharedParameterEditorViewModel.mainUIMgrSP.Entries;
            if (kept.Count == 0 || Parameters.Count > 0) return;
            Parameters = new ObservableCollection<SharedParameterInfo>(kept);
            ExportEnabled = true;
            UpdateStatusSharedTab();
        }

        public static void SelectAllParameters(SharedParameterEditorViewModel viewModel, bool isChecked) => viewModel?.AllParameterChecked(isChecked);

        public static void UpdateParameterType(SharedParameterEditorViewModel viewModel, ComboBox comboBox) => viewModel?.ParameterTypeChanged(comboBox);

        /// <summary>
        /// Gives the editor grid's scroll bars the host's colours. The host windows take theirs
        /// from the window base, so there is nothing to set here.
        /// </summary>
        public static void SetScrollBarColor(object hostDataContext)
        {
        }
    }

    /// <summary>The translation of the editor's texts: they are given already translated.</summary>
    internal static class L10n
    {
        internal static string Tr(string text) => text;
    }

    /// <summary>The texts the editor names by key.</summary>
    internal static class LangKeys
    {
        internal static string UniqueId => LangDictPM.NewGuid;
        internal static string Delete => LangDictPM.Delete;
        internal static string Duplicate => LangDictPM.Duplicate;
        internal static string NbEntriesFromSPSelected => nameof(NbEntriesFromSPSelected);
    }

    internal static class DefaultNames
    {
        internal static string NEW_PARAM => LangDictPM.NewParameter;
    }

    internal static class GroupName
    {
        internal static string NameOfSharedParameterDefaultGroup => LangDictPM.DefaultGroup;
    }

    /// <summary>The groups of the shared parameter file the editor works on.</summary>
    internal static class PubVars
    {
        internal static List<DefinitionGroupInfo> Groups
        {
            get => SharedParameterInfo.SharedGroups ??= new List<DefinitionGroupInfo>();
            set => SharedParameterInfo.SharedGroups = value;
        }
    }

    internal static class ParaManagerWindow
    {
        internal static string Instance => nameof(Instance);
    }

    internal static class HelperClass
    {
        /// <summary>The pack path of an image of a tool's Resources folder in this assembly.</summary>
        internal static string MakeResourceUri(string tool, string fileName) =>
            $"/AlneNex.One;component/src/AlneNex/One/{tool}/Resources/{fileName}";

        /// <summary>Shows a short notice over the window.</summary>
        internal static bool FadeOutAndHide(string text, Window owner, int milliseconds)
        {
            if (owner == null) MessageBox.Show(text);
            else MessageBox.Show(owner, text);
            return true;
        }
    }
}

namespace sp_edit
{
    /// <summary>The editor's entries kept for this Revit session, so a reopened editor shows them again.</summary>
    internal static class SharedParameterEditorViewModel
    {
        internal static readonly SharedParameterStore mainUIMgrSP = new SharedParameterStore();
    }

    internal class SharedParameterStore
    {
        internal List<AlneNex.One.ParaManager.Core.Models.SharedParameterInfo> Entries { get; } = new();

        internal void AddSP(AlneNex.One.ParaManager.Core.Models.SharedParameterInfo info)
        {
            if (!Entries.Contains(info)) Entries.Add(info);
        }
    }
}
