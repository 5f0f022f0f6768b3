/*
 * Serializable category entry with a tri-state check mark, disciplines and sub-categories, which
 * raises change notification when its check state changes. CopyCategories makes shallow copies of
 * a category list.
 */
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Models.Enums;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlneNex.One.ParaManager.Models
    {
    [Serializable]
    public partial class CategoryInfo : PredefinedElementBase, INotifyPropertyChanged
        {
        /// <summary>
        /// A nullable bool allows a third, indeterminate state besides checked and unchecked; it
        /// starts as false.
        /// </summary>
        private bool? _isChecked = false;


        public CategoryInfo()
            {
            Disciplines = new List<CategoryDiscipline>();
			}
        /// <summary>
        /// Initialize sub categories collection.
        /// </summary>
        public List<CategoryInfo> SubCategories { get; set; } = new List<CategoryInfo>();

        public bool? IsChecked
            {
            get
                {
                return _isChecked;
                }
            set
                {
                _isChecked = value;
                // The name is passed explicitly, so the CallerMemberName default is not used here.
                OnPropertyChanged("IsChecked");
                }
            }


		public bool IsSubCategory { get; set; }


		public string Discipline { get; set; }






		public List<CategoryDiscipline> Disciplines { get; set; }
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
		 PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		#region Clone
		/// <summary>
		/// Clone Category Info Object
		/// </summary>
		/// <param name="list"></param>
		/// <returns>New SubCategory info object</returns>
		internal static List<CategoryInfo> CopyCategories(List<CategoryInfo> list)
			{
			List<CategoryInfo> cloneList = new();


            foreach(CategoryInfo categoryInfo in list)
                {
				
				// Each copy is a new object carrying Id, Name, Value, BuiltInCategory, Disciplines,
				// IsSubCategory and LineWeight. Disciplines is the same list instance as in the
				// source. SubCategories, Discipline and IsChecked return to their defaults.
				CategoryInfo cloneObject = new CategoryInfo()
					{
					
					Id = categoryInfo.Id,
					Name = categoryInfo.Name,
					Value = categoryInfo.Value,
					BuiltInCategory = categoryInfo.BuiltInCategory,
					Disciplines = categoryInfo.Disciplines,

					IsSubCategory = categoryInfo.IsSubCategory,
					LineWeight = categoryInfo.LineWeight
					};
					cloneList.Add(cloneObject);
                }

                
			// Order and count match the input, and an empty input gives an empty list.
			return cloneList;
			}
        #endregion
        }
    }
