/*
 * Holds a family's id and name. FromFamilyTypes collapses family type rows into distinct families
 * sorted by name. The copy constructor copies both values, but only a Name change raises
 * PropertyChanged.
 */
using AlneNex.One.Commons.Models;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.FamilyReviser.Models
{
    public class CustomFamilyInfo : ModelBase
    {
        #region Private Fields

        private string _name;
        private long _id;

        #endregion

        #region Public Constructors

        public CustomFamilyInfo(CustomFamilyInfo fInfo)
        {
            Name = fInfo.Name;
            ElementId = fInfo.ElementId;
        }

        public CustomFamilyInfo()
        {
        }

        #endregion

        #region Public Properties

        public long ElementId { get => _id; set => _id = value; }
        public string Name { get => _name; set { _name = value; OnPropertyChanged(); } }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Duplicates are removed by CustomFamilyInfoComparer before sorting; for example, three
        /// types drawn from two families give two entries, and an empty list gives an empty result.
        /// </summary>
        internal static List<CustomFamilyInfo> FromFamilyTypes(List<FamilyTypeInfo> srcList) => srcList.Select(i => i.FamilyInfo).ToList().Distinct(new CustomFamilyInfoComparer()).OrderBy(item => item.Name).ToList();

        #endregion

    }
}
