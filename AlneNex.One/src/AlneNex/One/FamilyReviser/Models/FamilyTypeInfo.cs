/*
 * Models one family type row in the rename review, and holds the rename logic for both the family
 * name and the type name. A static cache keyed by family name gives every row of the same family
 * one shared CustomFamilyInfo, so renaming the family on one row renames it on all of them.
 * ChangeFamilyName and ChangeTypeName each build a new name with GetModifiedName. They then run a
 * check that sets the ChangeInfo error state, and compare against the matching row of the original
 * list to mark the row Modified or unchanged. CloneAndClearCache and MapIndexToType snapshot the
 * current rows and pair them by position with FamilyReviserData.OriginalFamilyTypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.Properties;

namespace AlneNex.One.FamilyReviser.Models
{
    public class FamilyTypeInfo : ModelBase
    {
        string typeName;
        string familySize;
        bool isSelectedInView;
        private string commonParameter;
        UpdateStates updateState;
        private bool passedFilter;
        /// <summary>
        /// Shared by all instances and keyed by family name only. The first ElementId registered
        /// for a name is reused for every later row with that name. The key is not updated when the
        /// shared object's Name is changed.
        /// </summary>
        private static readonly Dictionary<string, CustomFamilyInfo> CustomFamilies = new Dictionary<string, CustomFamilyInfo>();
        private string uniqueId;
        private long elementId;
        private CustomFamilyInfo familyInfo;
        private FRCategoryTypes familyCategoryType;
        private CategoryInfo category;
        private bool isElement;
        private WorksetInfo worksetInfo = new WorksetInfo();
        private ChangeInfo familyChangeInfo = new ChangeInfo();
        private ChangeInfo typeChangeInfo = new ChangeInfo();
        private bool toBeDeleted;
        private List<long> elementsIds = new List<long>();
        private HashSet<long> selectedElements = new HashSet<long>();
        private bool isInActiveView;
        private WorksetInfo originalWorkset = new WorksetInfo();
        private bool isSelected;

        public WorksetInfo Workset
        {
            get { return worksetInfo; }
            set
            {
                // Nothing happens, not even PropertyChanged, when the value assigned compares
                // equal under WorksetInfo's != operator.
                bool wasChanged = value != worksetInfo;
                worksetInfo = value;
                if (wasChanged)
                {
                    // The state is recomputed from display names on every change, so assigning a
                    // workset that displays the same as OriginalWorkset returns the row to None.
                    UpdateState = WorksetStore.GetWorksetNameForDisplay(OriginalWorkset) !=
                              WorksetStore.GetWorksetNameForDisplay(worksetInfo) ?
                        UpdateStates.Modified : UpdateStates.None;
                    OnPropertyChanged("Workset");
                }
            }
        }
        
        /// <summary>
        /// Evaluated on every read, so each binding access calls WorksetHelper again.
        /// </summary>
        public List<WorksetInfo> Worksets => WorksetStore.GetEditableWorksets();

        /// <summary>
        /// Counts SelectedElements, not ElementsIds.
        /// </summary>
        public string InstanceCount => SelectedElements.Count.ToString();

        public FamilyHealth FamilyHealth { get; set; }

        public bool PassedFilter { get => passedFilter; set => passedFilter = value; }

        public string CommonParameter { get => commonParameter; set => commonParameter = value; }

        public string UniqueID { get => uniqueId; set => uniqueId = value; }

        public long ElementID { get => elementId; set => elementId = value; }

        public CustomFamilyInfo FamilyInfo { get => familyInfo; set => familyInfo = value; }

        public FRCategoryTypes FamilyCategoryType { get => familyCategoryType; set => familyCategoryType = value; }

        public CategoryInfo Category { get => category; set => category = value; }

        public bool IsElement { get => isElement; set => isElement = value; }

        public UpdateStates UpdateState
        {
            get => updateState; set
            {
                updateState = value;
                OnPropertyChanged("UpdateState");
            }
        }

        public ChangeInfo FamilyChangeInfo { get => familyChangeInfo; set => familyChangeInfo = value; }
        public ChangeInfo TypeChangeInfo { get => typeChangeInfo; set => typeChangeInfo = value; }
        public string FamilySize
        {
            get => familySize; set
            {
                familySize = value;
                OnPropertyChanged("FamilySize");
            }
        }
        public string TypeName
        {
            get => typeName; set
            {
                typeName = value;
                OnPropertyChanged("TypeName");
            }
        }

        public bool IsSelectedInView
        {
            get => isSelectedInView; set
            {
                isSelectedInView = value;
                OnPropertyChanged("IsSelectedInView");
            }
        }

        public bool ToBeDeleted { get => toBeDeleted; set => toBeDeleted = value; }

        public List<long> ElementsIds { get => elementsIds; set => elementsIds = value; }
        public HashSet<long> SelectedElements { get => selectedElements; set => selectedElements = value; }
        public bool IsInActiveView { get => isInActiveView; set => isInActiveView = value; }
        public WorksetInfo OriginalWorkset { get => originalWorkset; set => originalWorkset = value; }
        public bool IsSelected { get => isSelected; set => isSelected = value; }

        /// <summary>
        /// True when the family name or the type name of this row waits to be written to the model.
        /// </summary>
        public bool IsPropertyChanged => FamilyChangeInfo.IsPropertyChanged || TypeChangeInfo.IsPropertyChanged;

        /// <summary>
        /// Joins the shared family cache, so the family name decides which CustomFamilyInfo this
        /// row gets.
        /// </summary>
        public FamilyTypeInfo(string familyName, long familyId)
        {
            SetValue(familyName, familyId);
        }

        public FamilyTypeInfo()
        {
        }

        /// <summary>
        /// The ChangeInfo objects and the id collections are copied into new instances, so edits to
        /// the copy do not reach the source. OriginalWorkset is assigned directly. Workset,
        /// FamilyHealth, PassedFilter, CommonParameter and IsSelectedInView keep their defaults.
        /// </summary>
        public FamilyTypeInfo(FamilyTypeInfo typeInfo)
        {
            TypeName = typeInfo.TypeName;
            FamilySize = typeInfo.FamilySize;
            UniqueID = typeInfo.UniqueID;
            ElementID = typeInfo.ElementID;
            FamilyCategoryType = typeInfo.FamilyCategoryType;
            Category = typeInfo.Category;
            IsElement = typeInfo.IsElement;
            FamilyChangeInfo = new ChangeInfo(typeInfo.FamilyChangeInfo);
            TypeChangeInfo = new ChangeInfo(typeInfo.TypeChangeInfo);
            ToBeDeleted = typeInfo.ToBeDeleted;
            ElementsIds = new List<long>(typeInfo.ElementsIds);
            SelectedElements = new HashSet<long>(typeInfo.SelectedElements);
            IsInActiveView = typeInfo.IsInActiveView;
            OriginalWorkset = typeInfo.OriginalWorkset;
            IsSelected = typeInfo.IsSelected;
            // Runs last and goes through the cache, so copies that share a family name share one
            // CustomFamilyInfo. typeInfo.FamilyInfo must be non-null.
            SetValue(typeInfo.FamilyInfo.Name, typeInfo.FamilyInfo.ElementId);
        }

        void SetValue(string familyName, long familyId)
        {
            // On a cache hit the familyId argument is ignored and the cached object keeps its own
            // ElementId.
            if (CustomFamilies.ContainsKey(familyName))
                FamilyInfo = CustomFamilies[familyName];
            else
            {
                CustomFamilyInfo customFamilyInfo = new CustomFamilyInfo();
                customFamilyInfo.Name = familyName;
                customFamilyInfo.ElementId = familyId;
                FamilyInfo = customFamilyInfo;
                CustomFamilies.Add(familyName, customFamilyInfo);
            }
        }

        internal static void ClearFamilyCache()
        {
            CustomFamilies.Clear();
        }

        /// <summary>
        /// allFamilyTypes and currentFamilyTypes are scanned for clashes. originalFamilyTypes
        /// supplies the baseline name, and currentFamilyTypes receives the resulting status.
        /// </summary>
        public void ChangeFamilyName(string textToFind, string textToReplace, NameModificationWays currentWay,
            List<FamilyTypeInfo> originalFamilyTypes, List<FamilyTypeInfo> allFamilyTypes,
            List<FamilyTypeInfo> currentFamilyTypes)
        {
            string newName = GetModifiedName(FamilyInfo.Name, textToFind, textToReplace, currentWay);
            CheckFamilyName(newName, allFamilyTypes, currentFamilyTypes);

            // Only a name that passed CheckFamilyName is applied. On Error the name is kept, but
            // the error status is still copied to the family's rows below.
            if (FamilyChangeInfo.UpdateState == UpdateStates.None)
            {
                string oldName = FamilyInfo.Name;
                // The original list must hold a row with this family's ElementId, otherwise fInfo
                // is null and the next line throws.
                var fInfo = originalFamilyTypes.FirstOrDefault(x => x.FamilyInfo.ElementId == FamilyInfo.ElementId);
                // The comparison is against the original name, so 'Door' → 'Door-X' → 'Door' ends
                // in None again. oldName in the message is the current name, not the original one.
                if (string.Equals(fInfo.FamilyInfo.Name, newName))
                {
                    FamilyChangeInfo.UpdateState = UpdateStates.None;
                    FamilyChangeInfo.Message = Resources.SuccessfullyChanged;
                }
                else
                {
                    FamilyChangeInfo.UpdateState = UpdateStates.Modified;
                    FamilyChangeInfo.Message = string.Format(Resources.FamilyNameChanged,
                       oldName, newName);
                }
                // FamilyInfo is the shared cached object, so this renames the family on every row
                // holding it.
                FamilyInfo.Name = newName;
            }
            SetErrorMessageToFamilies(this, currentFamilyTypes);
        }

        public string GetModifiedName(string currentName, string textToFind, string textToReplace, NameModificationWays currentWay)
        {
            string newName = currentName;
            if (currentWay == NameModificationWays.Replace)
            {
                // Literal and case-sensitive: 'Door_Single' with 'Single'→'Double' gives
                // 'Door_Double', but the find text 'single' leaves the name unchanged.
                if (currentName.Contains(textToFind))
                {
                    newName = currentName.Replace(textToFind, textToReplace);
                }
            }
            else if (currentWay == NameModificationWays.ForceReplace)
            {
                // The test is a case-insensitive literal Contains, and the replacement also matches
                // textToFind literally, ignoring case, so characters such as '.' or '(' are plain
                // text.
                if (currentName.ToLower().Contains(textToFind.ToLower()))
                {
                    newName = Regex.Replace(currentName, Regex.Escape(textToFind), textToReplace, RegexOptions.IgnoreCase);
                }
            }
            else if (currentWay == NameModificationWays.Prefix)
            {
                // For example, prefix 'X_' turns 'Door' into 'X_Door'.
                newName = textToReplace + currentName;
            }
            else if (currentWay == NameModificationWays.UseNewValue)
            {
                newName = textToReplace;
            }
            else
            {
                // Any way not matched above appends, so 'Door' with '_v2' gives 'Door_v2'.
                newName = currentName + textToReplace;
            }

            return newName;
        }

        /// <summary>
        /// Either sets FamilyChangeInfo to Error with a reason and message, or resets it to None.
        /// It never sets Modified.
        /// </summary>
        void CheckFamilyName(string newName, List<FamilyTypeInfo> allFamilyTypes, List<FamilyTypeInfo> currentFamilyTypes)
        {
            if (string.Equals(newName, ""))
            {
                FamilyChangeInfo.ErrorReason = ErrorReasons.EmptyFamilyName;
                FamilyChangeInfo.Message = Resources.EmptyFamilyName;
                FamilyChangeInfo.UpdateState = UpdateStates.Error;
            }
            else if (newName.EndsWith(" "))
            {
                // A trailing space reuses the EmptyFamilyName reason with its own message. Leading
                // spaces are not checked.
                FamilyChangeInfo.ErrorReason = ErrorReasons.EmptyFamilyName;
                FamilyChangeInfo.Message = Resources.EndsWithEmptyCharacter;
                FamilyChangeInfo.UpdateState = UpdateStates.Error;
            }
            else if (!IsClash(newName, allFamilyTypes) && !IsClash(newName, currentFamilyTypes))
            {
                FamilyChangeInfo.ErrorReason = ErrorReasons.None;
                FamilyChangeInfo.UpdateState = UpdateStates.None;
                FamilyChangeInfo.Message = Resources.SuccessfullyChanged;
            }
        }

        /// <summary>
        /// Compares only against rows of other families (a different family ElementId), ignoring
        /// case under the current culture, so 'DOOR' clashes with an existing 'Door'. It stops at
        /// the first match.
        /// </summary>
        bool IsClash(string newName, List<FamilyTypeInfo> familyTypes)
        {
            bool doesFamilyNameClash = false;
            foreach (var fInfo in familyTypes)
            {
                if (fInfo.FamilyInfo.ElementId != FamilyInfo.ElementId)
                {
                    if (string.Equals(fInfo.FamilyInfo.Name, newName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        FamilyChangeInfo.ErrorReason = ErrorReasons.DuplicateFamilyName;
                        FamilyChangeInfo.Message = string.Format
                            (Resources.SameFamilyName, newName);
                        FamilyChangeInfo.UpdateState = UpdateStates.Error;
                        doesFamilyNameClash = true;
                        break;
                    }
                }
            }

            return doesFamilyNameClash;
        }

        /// <summary>
        /// Copies only Message and UpdateState, not ErrorReason, to every row whose family
        /// ElementId matches, so all types of one family show the same status.
        /// </summary>
        public void SetErrorMessageToFamilies(FamilyTypeInfo familyInfo, List<FamilyTypeInfo> familyTypes)
        {
            foreach (var fType in familyTypes)
            {
                if (fType.FamilyInfo.ElementId == familyInfo.FamilyInfo.ElementId)
                {
                    fType.FamilyChangeInfo.Message = familyInfo.FamilyChangeInfo.Message;
                    fType.FamilyChangeInfo.UpdateState = familyInfo.FamilyChangeInfo.UpdateState;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as ChangeFamilyName. The original row is matched by both the
        /// family ElementId and the type's ElementID, and no status is copied to other rows.
        /// </summary>
        public void ChangeTypeName(string textToFind, string textToReplace, NameModificationWays currentWay,
            List<FamilyTypeInfo> originalFamilyTypes, List<FamilyTypeInfo> allFamilyTypes,
            List<FamilyTypeInfo> currentFamilyTypes)
        {
            string newName = GetModifiedName(TypeName, textToFind, textToReplace, currentWay);
            CheckTypeName(newName, allFamilyTypes, currentFamilyTypes);

            if (TypeChangeInfo.UpdateState == UpdateStates.None)
            {
                var fInfo = originalFamilyTypes.Where(x => x.FamilyInfo.ElementId == FamilyInfo.ElementId)
                    .FirstOrDefault(y => y.ElementID == ElementID);

                // A missing original row is logged, and the method returns with TypeName
                // unchanged.
                if (fInfo == null)
                {
                    System.Diagnostics.Trace.WriteLine(string.Concat(TypeName, " in ", FamilyInfo.Name, " is not found"));
                    return;
                }
                // When the new name equals the original, TypeName is not assigned. It is set only
                // in the Modified branch, whose setter raises PropertyChanged.
                if (string.Equals(fInfo.TypeName, newName))
                {
                    TypeChangeInfo.UpdateState = UpdateStates.None;
                    TypeChangeInfo.Message = Resources.SuccessfullyChanged;
                }
                else
                {
                    TypeName = newName;
                    TypeChangeInfo.UpdateState = UpdateStates.Modified;
                    TypeChangeInfo.Message =
                        string.Format(Resources.TypeNameChanged, fInfo.TypeName, newName);
                }
            }
        }

        void CheckTypeName(string newName, List<FamilyTypeInfo> allFamilyTypes, List<FamilyTypeInfo> currentFamilyTypes)
        {
            if (string.Equals(newName, ""))
            {
                TypeChangeInfo.ErrorReason = ErrorReasons.EmptyTypeName;
                TypeChangeInfo.Message = Resources.EmptyTypeName;
                TypeChangeInfo.UpdateState = UpdateStates.Error;
            }
            else if (newName.EndsWith(" "))
            {
                TypeChangeInfo.ErrorReason = ErrorReasons.EmptyTypeName;
                TypeChangeInfo.Message = Resources.EndsWithEmptyCharacter;
                TypeChangeInfo.UpdateState = UpdateStates.Error;
            }
            else if (!IsClashType(newName, allFamilyTypes) && !IsClashType(newName, currentFamilyTypes))
            {
                TypeChangeInfo.ErrorReason = ErrorReasons.None;
                TypeChangeInfo.UpdateState = UpdateStates.None;
                TypeChangeInfo.Message = Resources.SuccessfullyChanged;
            }
        }

        bool IsClashType(string newName, List<FamilyTypeInfo> familyTypes)
        {
            bool doesTypeNameClash = false;
            foreach (var fInfo in familyTypes)
            {
                // Only types of the same family count, so types in different families may share a
                // name.
                if (fInfo.FamilyInfo.ElementId == FamilyInfo.ElementId)
                {
                    if (fInfo.ElementID != ElementID)
                    {
                        if (string.Equals(fInfo.TypeName, newName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            TypeChangeInfo.ErrorReason = ErrorReasons.DuplicateTypeName;
                            TypeChangeInfo.Message =
                                string.Format(Resources.SameTypeName, newName);
                            TypeChangeInfo.UpdateState = UpdateStates.Error;
                            doesTypeNameClash = true;

                            break;
                        }
                    }
                }
            }

            return doesTypeNameClash;
        }

        /// <summary>
        /// Sets the name only while the family row is in Error. Because FamilyInfo is shared, the
        /// change shows on every row of that family.
        /// </summary>
        internal void UpdateFamilyNameOnError(string name)
        {
            if (FamilyChangeInfo.UpdateState == UpdateStates.Error)
                FamilyInfo.Name = name;
        }

        internal void UpdateTypeNameOnError(string name)
        {
            if (TypeChangeInfo.UpdateState == UpdateStates.Error)
                TypeName = name;
        }

        /// <summary>
        /// Pairs rows by position: original row i becomes the key for current row i. Both lists
        /// must be in the same order, and the original list must be at least as long.
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        internal static Dictionary<FamilyTypeInfo, FamilyTypeInfo> MapIndexToType(List<FamilyTypeInfo> currentFamilyTypes)
        {
            Dictionary<FamilyTypeInfo, FamilyTypeInfo> allFamilyTypes = new Dictionary<FamilyTypeInfo, FamilyTypeInfo>();
            for (int i = 0; i < currentFamilyTypes.Count; i++)
            {
                allFamilyTypes.Add(FamilyReviserData.OriginalFamilyTypes[i], currentFamilyTypes[i]);
            }

            return allFamilyTypes;
        }

        /// <summary>
        /// Each copy looks up its family in the cache by its current name. A cached name returns
        /// that existing CustomFamilyInfo, and an uncached one creates a new object that later
        /// copies with the same name share. The cache is cleared afterwards, so rows created later
        /// start a fresh set.
        /// </summary>
        internal static List<FamilyTypeInfo> CloneAndClearCache(List<FamilyTypeInfo> currentFamilyTypes)
        {
            List<FamilyTypeInfo> allFamilyTypes = new List<FamilyTypeInfo>();
            foreach (var item in currentFamilyTypes)
            {
                allFamilyTypes.Add(new FamilyTypeInfo(item));
            }
            ClearFamilyCache();
            return allFamilyTypes;
        }
    }
}
