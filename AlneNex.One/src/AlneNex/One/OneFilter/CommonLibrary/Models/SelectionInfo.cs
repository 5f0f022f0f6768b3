/*
 * Keeps a named saved selection of element ids, plus one static observable list of such selections
 * shared by every caller in the process. SaveCurrentSelection replaces that whole list with a
 * single new entry. That entry's Id stays -1 until code that creates the matching selection filter
 * writes the real element id back.
 */
namespace AlneNex.One.OneFilter.CommonLibrary.Models
{
    /// <summary>
    /// نمایانگر اطلاعات یک انتخاب ذخیره‌شده در پروژه.
    /// </summary>
    public class SelectionInfo
    {
        #region -----------------< Constructors & Destructor >-----------------
        /// <summary>
        /// سازنده پیش‌فرض که لیست شناسه المان‌های انتخابی را مقداردهی اولیه می‌کند.
        /// </summary>
        public SelectionInfo()
        {
            // Starting with an empty list lets readers use SelectedElements without a null check
            // before any id set is assigned.
            SelectedElements = [];
        }
        #endregion
        #region -----------------< Fields >-----------------

        /// <summary>
        /// نگهدارنده نمونه‌های انتخاب که به صورت استاتیک و برای همه نمونه‌های کلاس در دسترس است.
        /// </summary>
        private static System.Collections.ObjectModel.ObservableCollection<SelectionInfo> _SavedSelections = new System.Collections.ObjectModel.ObservableCollection<SelectionInfo>();

        #endregion
        #region -----------------< Properties >-----------------

        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The selection's name, as the saved-selection lists read it.
        /// </summary>
        public string SelectionName => Name;

        public System.Collections.Generic.List<Autodesk.Revit.DB.ElementId> SelectedElements { get; set; }

        internal static System.Collections.ObjectModel.ObservableCollection<SelectionInfo> SavedSelections { get => _SavedSelections; set => _SavedSelections = value; }

        #endregion
        #region -----------------< Methods >-----------------

        internal static void SaveCurrentSelection() 
        {
            // Clearing first means the list holds exactly one entry afterwards, so every earlier
            // entry is dropped from it.
            SavedSelections.Clear();
            SelectionInfo newSavedSelectionInfo = new();
            // -1 stands until something assigns the id of a created filter element, as the save
            // and update commands do for their CurrentSelectionInfo.
            newSavedSelectionInfo.Id = -1;
            newSavedSelectionInfo.Name = Support.DocumentHelper.bntk();
            SavedSelections.Add(newSavedSelectionInfo);
        }

        /// <summary>
        /// A tab isolates: it becomes the tab whose isolation the toolbar follows.
        /// </summary>
        internal static void HasAlreadyApplied(ControlType controlType) =>
            AlneNex.One.OneFilter.CommonLibrary.ViewModels.ControlViewModel.IsolationSource = controlType;
        #endregion

    }
}
