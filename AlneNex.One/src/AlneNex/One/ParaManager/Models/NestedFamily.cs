/*
 * Models a nested family type: its symbol id, family name, category name, and parameter rows
 * mapped as Type. The rows are built from the symbol's parameters that pass both definition
 * checks, each offered the matching host family parameters. Placed instances of the type are held
 * in Elements, but only the parameterless constructor creates that list; the element constructor
 * leaves Elements null until it is assigned. IsChecked raises change notification so selection
 * bindings refresh.
 */
namespace AlneNex.One.ParaManager.Models {
    using System.Text.Json.Serialization;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using AlneNex.One.ParaManager.Extensions;
    using AlneNex.One.ParaManager.Models.Enums;
    using AlneNex.One.Commons.Extensions;
    using AlneNex.One.Revit.Extensions;
    using System;
    using System.Xml.Serialization;
    
    public partial class NestedFamily : NestedBase {
        
        private bool isChecked;
        
        private long elementId;
        
        private string familyName;
        
        private string categoryName;
        
        private List<NestedElement> elements;
        
        public NestedFamily() : 
                base() {
            // In this constructor the inherited NestedElementParameters list stays null.
            this.Elements = new List<NestedElement>();
        }
        
        public NestedFamily(Autodesk.Revit.DB.Element instance, List<AssociateFamilyParameter> associateParameters) : 
                base() {
            this.ElementId = instance.Id.Value;
            // Only a FamilySymbol fills the names; any other element leaves FamilyName and
            // CategoryName null.
            Autodesk.Revit.DB.FamilySymbol element = (instance as Autodesk.Revit.DB.FamilySymbol);
            if ((element != null)) {
                this.FamilyName = element.FamilyName;
                Autodesk.Revit.DB.Category category = element.Category;
                // A symbol with no category gets an empty category name instead of null.
                this.CategoryName = ((category != null) ? category.Name : string.Empty);
            }
            this.NestedElementParameters = new List<NestedElementParameter>();
            foreach (Autodesk.Revit.DB.Parameter parameter in instance.GetOrderedParameters()) {
                // Parameters whose definition fails either extension check get no row.
                if ((parameter.Definition.IsParameterHasInvalidId() == false)) {
                    if ((parameter.Definition.IsBultinInstanceParameter() == false)) {
                        bool isReadOnly = parameter.IsReadOnly;
                        // As in NestedElement, CanAssociated holds the read-only flag. Each row's
                        // own FamilyName is empty, because the parameter's owner is the symbol and
                        // not a FamilyInstance.
                        this.NestedElementParameters.Add(new NestedElementParameter(parameter, associateParameters, MappingEnum.Type) { CanAssociated = isReadOnly });
                    }
                }
            }
        }
        
        public bool IsChecked {
            get {
                return this.isChecked;
            }
            set {
                this.isChecked = value;
                this.OnPropertyChanged("IsChecked");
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
        
        public string FamilyName {
            get {
                return this.familyName;
            }
            set {
                this.familyName = value;
            }
        }
        
        public string CategoryName {
            get {
                return this.categoryName;
            }
            set {
                this.categoryName = value;
            }
        }
        
        public List<NestedElement> Elements {
            get {
                return this.elements;
            }
            set {
                this.elements = value;
            }
        }
    }
}
