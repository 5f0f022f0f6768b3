/*
 * Describes one loaded family for the interface: its Revit Family, name, id, category, check
 * states and parameters. The constructor that takes a parameter list opens the family for editing
 * and fills MissingParameters with the entries the family lacks. The other constructor sets the
 * category and display name and leaves MissingParameters null. Both check states raise change
 * notification; the other properties do not.
 */
using Autodesk.Revit.DB;

using AlneNex.One.ParaManager.Core.Base;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace AlneNex.One.ParaManager.Models
    {
    public partial class FamilyInfo : CmbBase
        {


        private bool _IsChecked;
        private bool _IsCheckedInFamilyTab;
        private bool _IsPassFilter;
        private Family _family;
        private ObservableCollection<ParameterInfo> _parameters;
        private List<ParameterInfo> _MissingParameters;
        private string _DisplayName;
        private string _CategoryName;

        /// <summary>
        /// CategoryName and DisplayName stay null here, so SortCategoryName reduces to the family
        /// name.
        /// </summary>
        public FamilyInfo(Family family, List<ParameterInfo> parameters)
            {
            IsCategoryParameter = true;
            Family = family;
            Name = family.Name;
            ID = family.Id.Value;
            Parameters = new ObservableCollection<ParameterInfo>();
            // Family must be assigned before this call, because BuildInit reads Family.Document
            // and Family.Name.
            BuildInit(parameters);
            }

        public FamilyInfo(Family family)
            {
            IsCategoryParameter = false;
            Family = family;
            CategoryName = family.FamilyCategory.Name;
            // For a family "Door" in category "Doors", this gives "Door | Doors".
            DisplayName = $"{family.Name} | {family.FamilyCategory.Name}";
            Name = family.Name;
            ID = family.Id.Value;
            Parameters = new ObservableCollection<ParameterInfo>();
            }

        /// <summary>
        /// Used To Filter Search
        /// </summary>
        public bool IsPassFilter
            {
            get
                {
                return _IsPassFilter;
                }
            set
                {
                // There is no change notification on set, so a bound view is not refreshed by this
                // property when filtering changes it.
                _IsPassFilter = value;

                }
            }



        public bool IsChecked
            {
            get
                {
                return _IsChecked;
                }
            set
                {
                _IsChecked = value;

                OnPropertyChanged("IsChecked");
                }
            }

        public bool IsCheckedInFamilyTab
            {
            get
                {
                return _IsCheckedInFamilyTab;
                }
            set
                {
                _IsCheckedInFamilyTab = value;

                OnPropertyChanged("IsCheckedInFamilyTab");
                }
            }


   
        public Family Family
            {
            get
                {
                return _family;
                }
            set
                {
                _family = value;
                }
            }
        public ObservableCollection<ParameterInfo> Parameters
            {
            get
                {
                return _parameters;
                }
            set
                {
                _parameters = value;
                }
            }

        public List<ParameterInfo> MissingParameters
            {
            get
                {
                return _MissingParameters;
                }
            set
                {
                _MissingParameters = value;
                }
            }

        public string DisplayName
            {
            get
                {
                return _DisplayName;
                }
            set
                {
                _DisplayName = value;
                }
            }

        /// <summary>
        /// The parts are joined without a separator: Name "Door" with CategoryName "Doors" gives
        /// "DoorDoors", and SortCategoryName gives "DoorsDoor". A null part counts as empty.
        /// </summary>
        public string SortFamilyName
            {
            get
                {
                return Name + CategoryName;
                }
            }

        public string SortCategoryName
            {
            get
                {
                return CategoryName + Name;
                }
            }


        public string CategoryName
            {
            get
                {
                return _CategoryName;
                }
            set
                {
                _CategoryName = value;
                }
            }

        #region Build And Initiation Code

        private void BuildInit(List<ParameterInfo> parameters)
            {
            // Only constraints-group parameters whose OriginalName contains "reference" (ordinal,
            // case-sensitive) are dropped; parameters in every other group pass.
            List<ParameterInfo> rList = parameters
             .Where(G => G.GroupName != LabelUtils.GetLabelForGroup(GroupTypeId.Constraints) || (G.GroupName == LabelUtils.GetLabelForGroup(GroupTypeId.Constraints) && !G.OriginalName.Contains("reference"))).ToList();


            MissingParameters = new List<ParameterInfo>();

            // EditFamily opens the family as a separate document, and its FamilyManager supplies
            // the parameters actually present in the family.
            Document familyDoc = Family.Document.EditFamily(Family);
            List<FamilyParameter> familyParameters = familyDoc.FamilyManager.GetParameters().ToList();
            try
                {

			int arrCounter = 0;
            while (arrCounter < rList.Count)
                {


                // Check If Such Parameter Exist In This 
                FamilyParameter parameter = familyParameters.FirstOrDefault(G => G.GUID == rList[arrCounter].GUID);



                // Matching is by GUID only. A list entry with no family parameter of the same GUID
                // is copied into MissingParameters with its OriginalValue and this family's name.
                // Parameters stays empty throughout.
                if (parameter == null)
                    {
                    ParameterInfo n = new ParameterInfo(rList[arrCounter]);
                    n.OriginalValue = rList[arrCounter].OriginalValue;
                    n.FamilyName = Family.Name;
                    MissingParameters.Add(n);
                    }


                arrCounter++;
                }
                }
            finally
                {
                familyDoc.Close(false);
                }


            }
        #endregion
        }
    }
