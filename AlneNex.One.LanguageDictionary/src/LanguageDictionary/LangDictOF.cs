/*
 * Returns the user-facing text for the element filtering tools, and each getter works the same
 * way. It asks the running WPF application for a resource whose key is the "OF-" prefix plus a
 * name. It converts whatever it finds with ToString and returns it. If anything throws along the
 * way, it returns the English literal written beside the key instead. Nothing is cached or shared
 * between properties, so every read repeats the lookup.
 */
namespace AlneNex.One.LanguageDictionary {
    /// <summary>
    /// The key string alone decides which resource is used, not the property name. For example,
    /// ToFindElementsInsideVolumne reads "OF-ToFindElementsInsideVolumne", and changing that key
    /// text makes the getter fall back unless the resource dictionaries change with it.
    /// FindResource throws when no resource with the key is found. The catch takes every exception
    /// type, including a null Application.Current, so a getter always yields a string and never
    /// surfaces an error. If a key resolves to a non-string resource, the result is that object's
    /// ToString text.
    /// </summary>
    public static class LangDictOF {
        #region OneFilter

        /// <summary>
        /// The default value is: "Helps you to quickly find and filter your Revit Families."
        /// </summary>
        public static string OneFilterPushButtonTooltip { get { try { return System.Windows.Application.Current.FindResource("OF-OneFilterPushButtonTooltip").ToString(); } catch (System.Exception) { return "Helps you to quickly find and filter your Revit Families."; } } }

        /// <summary>
        /// The default value is: "Access elements in an easy and organized manner in saved selections and Rule-based filers in the model. Allows you to see elements, isolate, select and inspect the content of saved selections and Rule-based filters"
        /// </summary>
        public static string ManagerPushButtonTooltip { get { try { return System.Windows.Application.Current.FindResource("OF-ManagerPushButtonTooltip").ToString(); } catch (System.Exception) { return "Access elements in an easy and organized manner in saved selections and Rule-based filers in the model. Allows you to see elements, isolate, select and inspect the content of saved selections and Rule-based filters"; } } }

        /// <summary>
        /// The default value is: "Parameter values updated successfully."
        /// </summary>
        public static string ParameterValuesUpdated { get { try { return System.Windows.Application.Current.FindResource("OF-ParameterValuesUpdated").ToString(); } catch (System.Exception) { return "Parameter values updated successfully."; } } }

        /// <summary>
        /// The default value is: "Some container elements may have been deleted or unloaded. The filter have been reset."
        /// </summary>
        public static string SomeContainerElementsMayBeDeletedOrUnloaded { get { try { return System.Windows.Application.Current.FindResource("OF-SomeContainerElementsMayBeDeletedOrUnloaded").ToString(); } catch (System.Exception) { return "Some container elements may have been deleted or unloaded. The filter have been reset."; } } }

        /// <summary>
        /// The default value is: "There are no elements to create parameter value for. Please press the Find... button to populate a list."
        /// </summary>
        public static string ThereAreNoElementsToCreateParaValue { get { try { return System.Windows.Application.Current.FindResource("OF-ThereAreNoElementsToCreateParaValue").ToString(); } catch (System.Exception) { return "There are no elements to create parameter value for. Please press the Find... button to populate a list."; } } }

        /// <summary>
        /// The default value is: "To find elements inside volume please select at least one category and one"
        /// </summary>
        public static string ToFindElementsInsideVolumne { get { try { return System.Windows.Application.Current.FindResource("OF-ToFindElementsInsideVolumne").ToString(); } catch (System.Exception) { return "To find elements inside volume please select at least one category and one"; } } }

        /// <summary>
        /// The default value is: "Category Assemblies is not supported in temporary isolate mode."
        /// </summary>
        public static string CategoryAssembliesIsNotSupported { get { try { return System.Windows.Application.Current.FindResource("OF-CategoryAssembliesIsNotSupported").ToString(); } catch (System.Exception) { return "Category Assemblies is not supported in temporary isolate mode."; } } }

        /// <summary>
        /// The default value is: "Please Select at least one valid element for isolation."
        /// </summary>
        public static string PleaseSelectAtLeastValidElementForIsolation { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectAtLeastValidElementForIsolation").ToString(); } catch (System.Exception) { return "Please Select at least one valid element for isolation."; } } }

        /// <summary>
        /// The default value is: "Please select at least one save filter."
        /// </summary>
        public static string PleaseSelectAtLeastOneSaveFilter { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectAtLeastOneSaveFilter").ToString(); } catch (System.Exception) { return "Please select at least one save filter."; } } }

        /// <summary>
        /// The default value is: "Please select at least one element to apply Selection."
        /// </summary>
        public static string PleaseSelectAtLeastOneElementToApply { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectAtLeastOneElementToApply").ToString(); } catch (System.Exception) { return "Please select at least one element to apply Selection."; } } }

        /// <summary>
        /// The default value is: "Please select at least one element to set the created parameter value"
        /// </summary>
        public static string PleaseSelectAtLeastOneElementToSetParaValue { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectAtLeastOneElementToSetParaValue").ToString(); } catch (System.Exception) { return "Please select at least one element to set the created parameter value"; } } }

        /// <summary>
        /// The default value is: "Please select at least one element to transfer Visualize tab."
        /// </summary>
        public static string PleaseSelectAtLeastOneElementToTransfer { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectAtLeastOneElementToTransfer").ToString(); } catch (System.Exception) { return "Please select at least one element to transfer Visualize tab."; } } }

        /// <summary>
        /// The default value is: "Please select at least one element to transfer Contains tab."
        /// </summary>
        public static string PleaseSelectAtLeastOneElementToTransferContains { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectAtLeastOneElementToTransferContains").ToString(); } catch (System.Exception) { return "Please select at least one element to transfer Contains tab."; } } }

        /// <summary>
        /// The default value is: "Please select the horizontal Reference Plane in any Section View."
        /// </summary>
        public static string PleaseSelectReferenceElementCorrectly { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectReferenceElementCorrectly").ToString(); } catch (System.Exception) { return "Please select the horizontal Reference Plane in any Section View."; } } }

        /// <summary>
        /// The default value is: "Please select at least one category and a parameter to populate a list to create legend."
        /// </summary>
        public static string PleaseSelectAtLeastOneCatNPara { get { try { return System.Windows.Application.Current.FindResource("OF-PleaseSelectAtLeastOneCatNPara").ToString(); } catch (System.Exception) { return "Please select at least one category and a parameter to populate a list to create legend."; } } }

        /// <summary>
        /// The default value is: "Element is not a Mass instance."
        /// </summary>
        public static string InstanceIsNotMass { get { try { return System.Windows.Application.Current.FindResource("OF-InstanceIsNotMass").ToString(); } catch (System.Exception) { return "Element is not a Mass instance."; } } }

        /// <summary>
        /// The default value is: "Mass contains no solid geometry."
        /// </summary>
        public static string MassCotainsNoGeometry { get { try { return System.Windows.Application.Current.FindResource("OF-MassCotainsNoGeometry").ToString(); } catch (System.Exception) { return "Mass contains no solid geometry."; } } }

        /// <summary>
        /// The default value is: "Mass doesn't contain any planar faces."
        /// </summary>
        public static string MassDoesNotCotainsPlanarFaces { get { try { return System.Windows.Application.Current.FindResource("OF-MassDoesNotCotainsPlanarFaces").ToString(); } catch (System.Exception) { return "Mass doesn't contain any planar faces."; } } }

        /// <summary>
        /// The default value is: "Mass doesn't contain any horizontal planar bottom face."
        /// </summary>
        public static string MassDoesNotCotainsBottomFaces { get { try { return System.Windows.Application.Current.FindResource("OF-MassDoesNotCotainsBottomFaces").ToString(); } catch (System.Exception) { return "Mass doesn't contain any horizontal planar bottom face."; } } }

        /// <summary>
        /// The default value is: "Valid boundary points."
        /// </summary>
        public static string ValidBoundaryPoints { get { try { return System.Windows.Application.Current.FindResource("OF-ValidBoundaryPoints").ToString(); } catch (System.Exception) { return "Valid boundary points."; } } }
        #endregion

    }
}
