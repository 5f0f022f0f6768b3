/*
 * Represents one parameter row of a nested instance or type. It holds the host document's
 * Parameter, descriptive strings, the host family parameters that row may link to, and the one
 * currently selected. The main constructor builds the offer list by data type, then selects the
 * parameter the host FamilyManager reports as associated, or the NoAssociate entry if there is
 * none, and records that entry's id in FirstParamId. Every later selection is compared with
 * FirstParamId to mark the row Existing or Modified, and that state drives the tool tip text.
 * UpdateAssociateParameters rebuilds the offer list and tries to keep the current selection.
 */
namespace AlneNex.One.ParaManager.Models {
    using System.Linq;
    using System.Windows.Data;
    using System.Text.Json.Serialization;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using AlneNex.One.ParaManager.Extensions;
    using AlneNex.One.Commons.Extensions;
    using AlneNex.One.Commons.Models;
    using System.Collections.ObjectModel;
    using Autodesk.Revit.DB;
    using AlneNex.One.ParaManager.Models.Enums;
    using AlneNex.One.ParaManager.Core.Models.Enums;
    using AlneNex.One.ParaManager.Resources;
    using AlneNex.One.Revit.Extensions;
    using System.Windows;
    using System;
    using System.Xml.Serialization;
    
    public partial class NestedElementParameter : ModelBase {
        
        private bool isChecked;
        
        private AssociateFamilyParameter selectedFamilyParameter;
        
        private ObservableCollection<AssociateFamilyParameter> familyParameters;
        
        private string toolTipMessage;
        
        private Autodesk.Revit.DB.Parameter elementParameter;
        
        private string parameterName;
        
        private string familyName;
        
        private long elementId;
        
        private string valueType;
        
        private string forgeTypeId;
        
        private string map;
        
        private bool canAssociated;
        
        private string group;
        
        /// <summary>
        /// The FamilyParameterId selected when the row was built from the document; it is the
        /// baseline that decides Existing versus Modified.
        /// </summary>
        private long firstParamId;
        
        /// <summary>
        /// Grouped view over familyParameters by ParameterType; it is rebuilt whenever the list is
        /// replaced, because a view is tied to one collection.
        /// </summary>
        private ListCollectionView familyParametersGroup;
        
        private UpdateStates updateStates;
        
        public NestedElementParameter(Parameter parameter, List<AssociateFamilyParameter> associateParameters, MappingEnum mapping) : 
                base() {
            // ElementParameter is kept because UpdateAssociateParameters queries the FamilyManager
            // with it again later.
            this.ElementParameter = parameter;
            this.ParameterName = parameter.Definition.Name;
            Autodesk.Revit.DB.FamilyInstance familyInstance = (parameter.Element as Autodesk.Revit.DB.FamilyInstance);
            // Type rows come from a FamilySymbol rather than a FamilyInstance, so their FamilyName
            // ends up empty here.
            this.FamilyName = ((familyInstance != null) ? familyInstance.Symbol.FamilyName : string.Empty);
            this.ElementId = parameter.Element.Id.Value;
            this.ValueType = parameter.Definition.GetParameterTypeName();
            this.ForgeTypeId = parameter.Definition.GetDataType().TypeId;
            this.Group = parameter.Definition.GetParameterGroupName();
            this.Map = mapping.ToString();
            // This must run after ValueType and ForgeTypeId are set, because the offer filter
            // reads both.
            this.LoadFamilyParameters(associateParameters);
            Autodesk.Revit.DB.FamilyParameter assFamPara = this.ElementParameter.Element.Document.FamilyManager.GetAssociatedFamilyParameter(this.ElementParameter);
            // GetAssociatedFamilyParameter yields null when nothing is linked, and the lookup id
            // then falls back to InvalidElementId. While this setter runs, FirstParamId is still
            // 0, so the state it computes here is temporary.
            this.SelectedFamilyParameter = this.FamilyParameters.FirstOrDefault(familyParameter => (familyParameter.FamilyParameter?.Id == (assFamPara?.Id ?? Autodesk.Revit.DB.ElementId.InvalidElementId)));
            if ((this.SelectedFamilyParameter == null)) {
                // LoadFamilyParameters always appends the NoAssociate entry, so this fallback
                // finds at least that one and the next line never reads a null selection.
                this.SelectedFamilyParameter = this.FamilyParameters.FirstOrDefault(familyParameter => (familyParameter.ExternalParameterName == AlneNex.One.ParaManager.Resources.Constants.NoAssociate));
            }
            // FirstParamId is set only after the selection is made. For example, a selection with
            // id 57 was first compared with 0 and marked Modified; this line fixes the baseline at
            // 57.
            this.FirstParamId = this.SelectedFamilyParameter.FamilyParameterId;
            // Writing the field directly resets the state to Existing without raising UpdateStates
            // change notification or touching the tool tip.
            this.updateStates = AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Existing;
        }
        
        /// <summary>
        /// Builds a row from another row. It shares that row's Parameter and
        /// AssociateFamilyParameter objects, sets ElementId to the invalid constant, and leaves
        /// ForgeTypeId, Group and FirstParamId (0) unset.
        /// </summary>
        public NestedElementParameter(NestedElementParameter nestedElementParameter) : 
                base() {
            this.UpdateStates = nestedElementParameter.UpdateStates;
            this.ElementParameter = nestedElementParameter.ElementParameter;
            this.ElementId = AlneNex.One.Revit.Extensions.Constants.InvalidElementIdValue;
            this.FamilyName = nestedElementParameter.FamilyName;
            this.ParameterName = nestedElementParameter.ParameterName;
            this.ValueType = nestedElementParameter.ValueType;
            this.Map = nestedElementParameter.Map;
            this.FamilyParameters = new ObservableCollection<AssociateFamilyParameter>();
            // The new collection holds the same item objects as the source, so changes to an item
            // show in both rows.
            foreach (AssociateFamilyParameter familyParameter in nestedElementParameter.FamilyParameters) {
                this.FamilyParameters.Add(familyParameter);
            }
            this.FamilyParametersGroup = new ListCollectionView(this.FamilyParameters);
            this.FamilyParametersGroup.GroupDescriptions.Add(new PropertyGroupDescription("ValueType"));
            // Selecting the first item re-runs the setter against FirstParamId 0, which overrides
            // the state copied above. An item with id 0 gives Existing and any other id gives
            // Modified. An empty list leaves the copied state unchanged.
            this.SelectedFamilyParameter = this.familyParameters.FirstOrDefault();
            this.CanAssociated = nestedElementParameter.CanAssociated;
        }
        
        public bool IsChecked {
            get {
                return this.isChecked;
            }
            set {
                this.isChecked = value;
                // Raises change notification so checkbox bindings refresh.
                this.OnPropertyChanged("IsChecked");
            }
        }
        
        public Autodesk.Revit.DB.Parameter ElementParameter {
            get {
                return this.elementParameter;
            }
            set {
                this.elementParameter = value;
            }
        }
        
        public string ParameterName {
            get {
                return this.parameterName;
            }
            set {
                this.parameterName = value;
            }
        }
        
        public string FamilyName {
            get {
                return this.familyName;
            }
            set {
                this.familyName = value;
            }
        }
        
        public long ElementId {
            get {
                return this.elementId;
            }
            set {
                this.elementId = value;
            }
        }
        
        public string ValueType {
            get {
                return this.valueType;
            }
            set {
                this.valueType = value;
            }
        }
        
        public string ForgeTypeId {
            get {
                return this.forgeTypeId;
            }
            set {
                this.forgeTypeId = value;
            }
        }
        
        public string Map {
            get {
                return this.map;
            }
            set {
                this.map = value;
            }
        }
        
        public bool CanAssociated {
            get {
                return this.canAssociated;
            }
            set {
                this.canAssociated = value;
            }
        }
        
        public string Group {
            get {
                return this.group;
            }
            set {
                this.group = value;
            }
        }
        
        public AssociateFamilyParameter SelectedFamilyParameter {
            get {
                return this.selectedFamilyParameter;
            }
            // Assigning null skips the state check, so UpdateStates keeps its previous value while
            // the change is still raised.
            set {
                this.selectedFamilyParameter = value;
                if ((this.selectedFamilyParameter != null)) {
                    // Choosing the entry recorded at load marks the row Existing, and choosing any
                    // other marks it Modified. For example, with FirstParamId 57, picking id -1
                    // gives Modified and picking 57 again gives Existing.
                    if ((this.FirstParamId == this.selectedFamilyParameter.FamilyParameterId)) {
                        this.UpdateStates = AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Existing;
                    }
                    else {
                        this.UpdateStates = AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Modified;
                    }
                }
                this.OnPropertyChanged("SelectedFamilyParameter");
            }
        }
        
        public long FirstParamId {
            get {
                return this.firstParamId;
            }
            set {
                this.firstParamId = value;
            }
        }
        
        public ObservableCollection<AssociateFamilyParameter> FamilyParameters {
            get {
                return this.familyParameters;
            }
            set {
                this.familyParameters = value;
                this.OnPropertyChanged("FamilyParameters");
            }
        }
        
        public ListCollectionView FamilyParametersGroup {
            get {
                return this.familyParametersGroup;
            }
            set {
                this.familyParametersGroup = value;
            }
        }
        
        public UpdateStates UpdateStates {
            get {
                return this.updateStates;
            }
            set {
                this.updateStates = value;
                // Only Modified pushes a tool tip through the setter, which raises ToolTipMessage
                // change. Other states update the tip only when a binding next reads it.
                if ((this.updateStates == AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Modified)) {
                    this.ToolTipMessage = ParaManagerResources.UpdateToTypeParameters;
                }
                this.OnPropertyChanged("UpdateStates");
            }
        }
        
        public string ToolTipMessage {
            get {
                // The tip is recomputed from UpdateStates on every read, so a value stored through
                // the setter is replaced on the next get. States not listed give an empty string.
                switch (this.UpdateStates) {
                    case AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Modified:
                        this.toolTipMessage = ParaManagerResources.UpdateToTypeParameters;
                        break;
                    case AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.ToCreate:
                        this.toolTipMessage = ParaManagerResources.CreateMessage;
                        break;
                    case AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.ToDuplicate:
                        this.toolTipMessage = ParaManagerResources.DuplicateMessage;
                        break;
                    case AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.ToDelete:
                        this.toolTipMessage = ParaManagerResources.DeleteMessage;
                        break;
                    case AlneNex.One.ParaManager.Core.Models.Enums.UpdateStates.Existing:
                        this.toolTipMessage = ParaManagerResources.ExistingMessage;
                        break;
                    default:
                        this.toolTipMessage = "";
                        break;
                }
                return this.toolTipMessage;
            }
            set {
                this.toolTipMessage = value;
                this.OnPropertyChanged("ToolTipMessage");
            }
        }
        
        /// <summary>
        /// Replaces the offer list with host parameters whose ParameterType equals this row's
        /// ValueType. Yes/No and Integer rows are also offered host parameters of the other of
        /// those two types. Two fixed entries are appended last: NoAssociate with id -1, and a
        /// blank, deletable entry with id 0.
        /// </summary>
        private void LoadFamilyParameters(List<AssociateFamilyParameter> associateParameters) {
            this.FamilyParameters = new ObservableCollection<AssociateFamilyParameter>();
            List<AssociateFamilyParameter> temporary = associateParameters.Where(familyParameter => (familyParameter.ValueType == this.ValueType)).ToList();
            if ((this.ForgeTypeId == SpecTypeId.Boolean.YesNo.TypeId)) {
                temporary.AddRange(associateParameters.Where(familyParameter => (familyParameter.ForgeTypeId == SpecTypeId.Int.Integer.TypeId)).ToList());
            }
            if ((this.ForgeTypeId == SpecTypeId.Int.Integer.TypeId)) {
                temporary.AddRange(associateParameters.Where(familyParameter => (familyParameter.ForgeTypeId == SpecTypeId.Boolean.YesNo.TypeId)).ToList());
            }
            foreach (AssociateFamilyParameter item in temporary) {
                // Each offer is wrapped in a new AssociateFamilyParameter, so rows do not share
                // item objects with the passed list or with each other.
                this.FamilyParameters.Add(new AssociateFamilyParameter(item));
            }
            // Both appended entries are grouped under AddParameter, so they appear in their own
            // group, apart from the typed host parameters.
            this.FamilyParameters.Add(new AssociateFamilyParameter
            {
                FamilyParameterId = -1,
                ExternalParameterName = AlneNex.One.ParaManager.Resources.Constants.NoAssociate,
                ValueType = AlneNex.One.ParaManager.Extensions.Constants.AddParameter,
                ParameterType = AlneNex.One.ParaManager.Models.Enums.MappingEnum.Other
            });
            this.FamilyParameters.Add(new AssociateFamilyParameter
            {
                FamilyParameterId = 0,
                ExternalParameterName = "",
                ValueType = AlneNex.One.ParaManager.Extensions.Constants.AddParameter,
                CanDelete = true,
                ParameterType = AlneNex.One.ParaManager.Models.Enums.MappingEnum.Other
            });
            // A fresh view is needed because the collection was replaced, and the notification
            // lets bindings switch to the new view.
            this.FamilyParametersGroup = new ListCollectionView(this.FamilyParameters);
            this.FamilyParametersGroup.GroupDescriptions.Add(new PropertyGroupDescription("ValueType"));
            this.OnPropertyChanged("FamilyParametersGroup");
        }
        
        /// <summary>
        /// Called after the host parameter list changes. The old selection still points into the
        /// replaced list, so it is swapped for the entry in the new list that has the same
        /// FamilyParameter id when one exists.
        /// </summary>
        public void UpdateAssociateParameters(List<AssociateFamilyParameter> associateParameters) {
            this.LoadFamilyParameters(associateParameters);
            if ((this.SelectedFamilyParameter != null)) {
                // While both lambdas are evaluated, SelectedFamilyParameter still holds the old
                // object, so both compare against the old selection's id.
                if (this.FamilyParameters.Any(familyParameter => (familyParameter.FamilyParameter?.Id == (this.SelectedFamilyParameter.FamilyParameter?.Id ?? Autodesk.Revit.DB.ElementId.InvalidElementId)))) {
                    // Reassigning re-runs the setter, so the row is re-marked Existing or Modified
                    // against the unchanged FirstParamId.
                    this.SelectedFamilyParameter = this.FamilyParameters.FirstOrDefault(familyParameter => (familyParameter.FamilyParameter?.Id == (this.SelectedFamilyParameter.FamilyParameter?.Id ?? Autodesk.Revit.DB.ElementId.InvalidElementId)));
                    return;
                }
            }
            // If the old selection is not found, the host's current association is queried again,
            // with the same NoAssociate fallback the constructor uses.
            Autodesk.Revit.DB.FamilyParameter assFamPara2 = this.ElementParameter.Element.Document.FamilyManager.GetAssociatedFamilyParameter(this.ElementParameter);
            this.SelectedFamilyParameter = this.FamilyParameters.FirstOrDefault(familyParameter => (familyParameter.FamilyParameter?.Id == (assFamPara2?.Id ?? Autodesk.Revit.DB.ElementId.InvalidElementId)));
            if ((this.SelectedFamilyParameter == null)) {
                this.SelectedFamilyParameter = this.FamilyParameters.FirstOrDefault(familyParameter => (familyParameter.ExternalParameterName == AlneNex.One.ParaManager.Resources.Constants.NoAssociate));
            }
        }
    }
}
