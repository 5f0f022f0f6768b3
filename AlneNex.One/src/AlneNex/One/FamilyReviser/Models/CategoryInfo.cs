/*
 * A category entry for combo boxes, identified by Id and Name. Only Name and IsChecked raise
 * change notifications, so bindings to the other flags do not refresh. GetCategoryList turns
 * family type rows into a distinct, name-sorted category list headed by a default entry.
 */
using AlneNex.One.Commons;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.LanguageDictionary;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.FamilyReviser.Models
{
    public class CategoryInfo : ModelBase, IComboxItemModel
    {
        #region Private Fields

        /// <summary>
        /// Nullable, so a bound checkbox can also show the indeterminate state.
        /// </summary>
        private bool? _isChecked;
        private string _name;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// When cStatus is left out, a new category starts checked.
        /// </summary>
        public CategoryInfo(int categoryId, string categoryName, bool isSystemCategory, bool isModelGroupCategory , bool cStatus = true)
        {
            Id = categoryId;
            Name = categoryName;
            IsSystemCategory = isSystemCategory;
            IsModelGroupCategory = isModelGroupCategory;
            IsChecked = cStatus;
        }

        public CategoryInfo()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public int Id { get; set; }
        public string Name { get => _name; set { _name = value; OnPropertyChanged(); } }
        public bool IsSystemCategory { get; set; }
        public bool IsModelGroupCategory { get; set; }
        public bool IsAssemblyCategory { get; set; }

        public bool? IsChecked { get => _isChecked; set { _isChecked = value; OnPropertyChanged(); } }
        public bool PassedFilter { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Uses no instance state; the result comes entirely from the argument.
        /// </summary>
        public List<CategoryInfo> GetCategoryList(List<FamilyTypeInfo> lstOfFamilyTypeInfo, bool enableAll = true)
        {
            var catList = new List<CategoryInfo>();
            lstOfFamilyTypeInfo.ToList().ForEach(item => catList.Add(item.Category));
            // Duplicates are removed by CategoryInfoComparer before sorting; for example, rows in
            // Walls, Doors and Walls give Doors, Walls.
            catList = catList.Distinct(new CategoryInfoComparer()).OrderBy(item => item.Name).ToList();
            // The default entry always comes first, with Id 1, so an empty input list returns only
            // that entry.
            catList.Insert(0, new CategoryInfo(1, LangDictFR.AllCategories, false, false, true));
            return catList;
        }

        #endregion Public Methods
    }
}
