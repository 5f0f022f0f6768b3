/*
 * Returns the user-facing text for the bulk parameter editing tools. Every property passes a
 * resource key and an English default to one shared helper. That helper forwards both to
 * ResourceWithDefault.GetResourceByKey from App.Metadata, which this using directive brings into scope. Any
 * lookup, fallback or caching rules live in that method rather than here. The properties hold no
 * state and recompute their text on each read.
 */
using App.Metadata;

namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// Most keys use the "OneParameter-" prefix, but ParameterSourceType, ParameterSourceInstance
    /// and TotalItems read "Common-" keys and DoContinue reads an "OP-" key. Changing a key
    /// therefore can affect text that other keys with the same prefix rely on. Keys are passed
    /// exactly as written, so TransactionName depends on "OneParameter-TraansactionName" and
    /// OneParameterPushBottomToolTip on "OneParameter-ToopTip". Some defaults are composite-format
    /// strings, such as ReplaceText with {0}, {1} and {2} for previous value, current value and
    /// parameter name. A resource under such a key has to keep the same placeholder slots.
    /// </summary>
    public static class LangDictOP
    {
        #region OneParameter

        /// <summary>
        /// The default value is:"Built-in Parameter"
        /// </summary>
        public static string BuiltInParameter { get { return GetResourceByKey("OneParameter-BuiltInParameter", "Built-in Parameter"); } }

        /// <summary>
        /// The default value is:"Value must be either integer or decimal"
        /// </summary>
        public static string OnlyNumbersAllowed { get { return GetResourceByKey("OneParameter-OnlyNumbersAllowed", "Value must be either integer or decimal"); } }

        /// <summary>
        /// The default value is:"Family Parameter"
        /// </summary>
        public static string FamilyParameter { get { return GetResourceByKey("OneParameter-FamilyParameter", "Family Parameter"); } }

        /// <summary>
        /// The default value is: "Project Parameter"
        /// </summary>
        public static string ProjectParameter { get { return GetResourceByKey("OneParameter-ProjectParameter", "Project Parameter"); } }

        /// <summary>
        /// The default value is: "Shared Family Parameter"
        /// </summary>
        public static string SharedFamilyParameter { get { return GetResourceByKey("OneParameter-SharedFamilyParameter", "Shared Family Parameter"); } }


        /// <summary>
        /// The default value is: "Shared Project Parameter"
        /// </summary>
        public static string SharedProjectParameter { get { return GetResourceByKey("OneParameter-SharedProjectParameter", "Shared Project Parameter"); } }


        /// <summary>
        /// The default value is: "Type"
        /// </summary>
        public static string ParameterSourceType { get { return GetResourceByKey("Common-Type", "Type"); } }

        /// <summary>
        /// The default value is: "Instance"
        /// </summary>
        public static string ParameterSourceInstance { get { return GetResourceByKey("Common-Instance", "Instance"); } }

        /// <summary>
        /// The default value is: "All"
        /// </summary>
        public static string ParameterSourceAll { get { return GetResourceByKey("OneParameter-ParameterSourceAll", "All"); } }

        /// <summary>
        /// The default value is: "All Categories"
        /// </summary>
        public static string CategorySourceAll { get { return GetResourceByKey("OneParameter-CategorySourceAll", "All Categories"); } }

        /// <summary>
        /// The default value is: "You're about to remove all the data from the selected parameter in all the elements that have it. Are you sure?"
        /// </summary>
        public static string ClearParameterMessage { get { return GetResourceByKey("OneParameter-ClearParameterMessage", "You're about to remove all the data from the selected parameter in all the elements that have it. Are you sure?"); } }

        /// <summary>
        /// The default value is: "Are you sure, you want to add value to the selected parameter in all elements that have it?"
        /// </summary>
        public static string AddParameterMessage { get { return GetResourceByKey("OneParameter-AddParameterMessage", "Are you sure, you want to add value to the selected parameter in all elements that have it?"); } }

        /// <summary>
        /// The default value is: “Are you sure, you want to replace the parameter data in all elements that have it?”
        /// </summary>
        public static string ReplaceParameterMessage { get { return GetResourceByKey("OneParameter-ReplaceParameterMessage", "Are you sure, you want to replace the parameter data in all elements that have it?"); } }

        /// <summary>
        /// The default value is: "Please Select the Parameter."
        /// </summary>
        public static string SelectParameterMessage { get { return GetResourceByKey("OneParameter-SelectParameterMessage", "Please Select the Parameter."); } }

        /// <summary>
        /// The default value is: “The Prefix will be added to all Instances that contains the selected Parameter.”
        /// </summary>
        public static string PrefixSuffixParameterMessage { get { return GetResourceByKey("OneParameter-PrefixSuffixParameterMessage", "The Prefix will be added to all Instances that contains the selected Parameter."); } }

        /// <summary>
        /// The default value is: "is cleared."
        /// </summary>
        public static string IsCleared { get { return GetResourceByKey("OneParameter-IsCleared", "is cleared."); } }

        /// <summary>
        /// The default value is: "is added in"
        /// </summary>
        public static string IsAdd { get { return GetResourceByKey("OneParameter-IsAdd", "is added in"); } }

        /// <summary>
        /// The default value is: "Please Enter the text in Parameter Value."
        /// </summary>
        public static string ParameterValueTextBox { get { return GetResourceByKey("OneParameter-ParameterValueTextBox", "Please Enter the text in Parameter Value."); } }

        /// <summary>
        /// The default value is: "Please Enter the text in Find Box."
        /// </summary>
        public static string FindTextBox { get { return GetResourceByKey("OneParameter-FindTextBox", "Please Enter the text in Find Box."); } }

        /// <summary>
        /// The default value is: "Please Enter the text in Prefix or Suffix Box."
        /// </summary>
        public static string PrefixSuffixTextBox { get { return GetResourceByKey("OneParameter-PrefixSuffixTextBox", "Please Enter the text in Prefix or Suffix Box."); } }

        /// <summary>
        /// The default value is: "Please Enter the text in Replace Box."
        /// </summary>
        public static string ReplaceTextBox { get { return GetResourceByKey("OneParameter-ReplaceTextBox", "Please Enter the text in Replace Box."); } }

        /// <summary>
        /// The default value is: "Prefix/Suffix is add to"
        /// </summary>
        public static string IsAddPrefixSuffix { get { return GetResourceByKey("OneParameter-IsAddPrefixSuffix", "Prefix/Suffix is add to"); } }

        /// <summary>
        /// The default value is: "is replace with"
        /// </summary>
        public static string IsReplace { get { return GetResourceByKey("OneParameter-IsReplace", "is replace with"); } }

        /// <summary>
        /// The default value is: "in"
        /// </summary>
        public static string InReplace { get { return GetResourceByKey("OneParameter-InReplace", "in"); } }

        /// <summary>
        /// The default value is: "TorreVo.One-OneParameter"
        /// </summary>
        public static string TransactionName { get { return GetResourceByKey("OneParameter-TraansactionName", "TorreVo.One-OneParameter"); } }

        /// <summary>
        /// The default value is: "Add prefixes and suffixes, replace, add or delete Parameter values."
        /// </summary>
        public static string OneParameterPushBottomToolTip { get { return GetResourceByKey("OneParameter-ToopTip", "Add prefixes and suffixes, replace, add or delete Parameter values."); } }

        /// <summary>
        /// The default value is: "Element found for {0} is zero."
        /// </summary>
        public static string FoundElementZero { get { return GetResourceByKey("OneParameter-FoundElementIsZero", "Element found for {0} is zero."); } }

        /// <summary>
        /// The default value is: "{0} was replaced by {1} in the {2} parameter."    /* {0}={Previous Value}, {1} =Current Value, {2} =Parameter Name*/
        /// </summary>
        public static string ReplaceText { get { return GetResourceByKey("OneParameter-Replace", "{0} was replaced by {1} in the {2} parameter."); } }

        /// <summary>
        /// The default value is: "Do you want to continue?"
        /// </summary>
        public static string DoContinue { get { return GetResourceByKey("OP-Contiune", "Do you want to continue?"); } }


        /// <summary>
        /// The default value is: "The Suffix will be added to all Instances that contains the selected Parameter."
        /// </summary>
        public static string SuffixParameterMessage{ get { return GetResourceByKey("OneParameter-SuffixParameterMessage", "The Suffix will be added to all Instances that contains the selected Parameter."); } }

        /// <summary>
        /// The default value is: "All values assigned to the Instances that contains the selected Parameter will be cleared."
        /// </summary>
        public static string ClearsParameterMessage { get { return GetResourceByKey("OneParameter-ClearsParameterMessage", "All values assigned to the Instances that contains the selected Parameter will be cleared."); } }

        /// <summary>
        /// The default value is: "All Prefixes were assigned"
        /// </summary>
        public static string SuccessPrefix { get { return GetResourceByKey("OneParameter-SuccessPrefix", "All Prefixes were assigned"); } }
        
        /// <summary>
        /// The default value is: "All Suffixes were assigned"
        /// </summary>
        public static string SuccessSuffix { get { return GetResourceByKey("OneParameter-SuccessSuffix", "All Suffixes were assigned"); } }

        /// <summary>
        /// The default value is: "All Parameter values were cleared"
        /// </summary>
        public static string SuccessClear { get { return GetResourceByKey("OneParameter-SuccessClear", "All Parameter values were cleared"); } }

        /// <summary>
        /// The default value is: "All Parameter values were assigned."
        /// </summary>
        public static string SuccessAdd { get { return GetResourceByKey("OneParameter-SuccessAdd", "All Parameter values were assigned."); } }

        /// <summary>
        /// The default value is: "Total Items:{0}"
        /// </summary>
        public static string TotalItems { get { return GetResourceByKey("Common-TotalItems", "Total Items:{0}"); } }

        /// <summary>
        /// The default value is: "Process completed."
        /// </summary>
        public static string ProcessCompleted { get { return GetResourceByKey("OneParameter-ProcessCompleted", "Process completed."); } }
        #endregion

        /// <summary>
        /// Public and static, so any code can resolve an arbitrary key here with its own default,
        /// not only the properties above. For example, GetResourceByKey("Common-TotalItems", "Total
        /// Items:{0}") is exactly what TotalItems returns.
        /// </summary>
        public static string GetResourceByKey(string key,string defaultValue)
        {
            // Passes key and defaultValue through unchanged and adds no try/catch, trimming or
            // null handling of its own. What comes back for a missing key, a null key or a thrown
            // error is therefore whatever ResourceWithDefault.GetResourceByKey returns or throws.
            return ResourceWithDefault.GetResourceByKey(key, defaultValue);
        }


    }
}
