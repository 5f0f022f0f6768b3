/*
 * Shared base for nested families and nested instances that holds their parameter rows and
 * refreshes every row's offered host family parameters from a new list. NestedElement and
 * NestedFamily fill the list in their element constructors.
 */
namespace AlneNex.One.ParaManager.Models {
    using System.Text.Json.Serialization;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using AlneNex.One.Commons.Extensions;
    using AlneNex.One.Commons.Models;
    using System.Xml.Serialization;
    
    public class NestedBase : ModelBase {
        
        private List<NestedElementParameter> nestedElementParameters;
        
        public NestedBase() : 
                base() {
        }
        
        public List<NestedElementParameter> NestedElementParameters {
            get {
                return this.nestedElementParameters;
            }
            set {
                this.nestedElementParameters = value;
            }
        }
        
        /// <summary>
        /// The parameterless constructor leaves NestedElementParameters null, so the list must be
        /// assigned before this runs. Otherwise the foreach throws.
        /// </summary>
        public void UpdateAssociateParameters(List<AssociateFamilyParameter> associateParameters) {
            foreach (NestedElementParameter nestedElementParameter in this.NestedElementParameters) {
                nestedElementParameter.UpdateAssociateParameters(associateParameters);
            }
        }
    }
}
