/*
 * Models one placed instance inside a host family document: its id, a family name, a display name
 * and a list of parameter rows mapped as Instance. Every parameter that passes both definition
 * checks becomes a row, kept in GetOrderedParameters order. Each row is offered the host family
 * parameters of its own data type. In its constructor, each row also asks the host FamilyManager
 * which parameter is currently associated.
 */
namespace AlneNex.One.ParaManager.Models {
    using System.Text.Json.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using AlneNex.One.ParaManager.Extensions;
    using AlneNex.One.Commons.Extensions;
    using AlneNex.One.ParaManager.Models.Enums;
    using Autodesk.Revit.DB;
    using AlneNex.One.ParaManager.Core.Models.Enums;
    using AlneNex.One.Revit.Extensions;
    using System.Windows;
    using System.Xml.Serialization;
    
    public partial class NestedElement : NestedBase {
        
        private string familyName;
        
        private long elementId;
        
        private string name;
        
        public NestedElement(Autodesk.Revit.DB.Element instance, List<AssociateFamilyParameter> associateParameters) : 
                base() {
            this.ElementId = instance.Id.Value;
            // Family instances take their symbol's family name and connector elements take their
            // category name. Any other element leaves FamilyName null.
            Autodesk.Revit.DB.FamilyInstance element = (instance as Autodesk.Revit.DB.FamilyInstance);
            if ((element != null)) {
                this.FamilyName = element.Symbol.FamilyName;
            }
            else {
                Autodesk.Revit.DB.ConnectorElement connectorElement = (instance as Autodesk.Revit.DB.ConnectorElement);
                if ((connectorElement != null)) {
                    this.FamilyName = connectorElement.Category.Name;
                }
            }
            // The display name is built from the id, so element id 12345 gives "Instance 12345".
            this.Name = ("Instance " + this.ElementId);
            this.NestedElementParameters = new List<NestedElementParameter>();
            foreach (Parameter parameter in instance.GetOrderedParameters()) {
                // Parameters whose definition fails either extension check are skipped and get no
                // row.
                if ((parameter.Definition.IsParameterHasInvalidId() == false)) {
                    if ((parameter.Definition.IsBultinInstanceParameter() == false)) {
                        bool isReadOnly = false;
                        if (parameter.IsReadOnly) {
                            isReadOnly = true;
                        }
                        // CanAssociated receives the parameter's read-only flag, so it is true
                        // exactly when the host reports the parameter as read-only.
                        this.NestedElementParameters.Add(new NestedElementParameter(parameter, associateParameters, MappingEnum.Instance) { CanAssociated = isReadOnly });
                    }
                }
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
        
        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }
    }
}
