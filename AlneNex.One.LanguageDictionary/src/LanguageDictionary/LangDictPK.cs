/*
 * Returns the user-facing text for the point-cloud tools, such as button labels, tooltips and
 * error prompts. Each getter asks the current WPF application for a resource keyed with the "PK-"
 * prefix and returns its ToString text. If the lookup throws, the getter returns the English
 * literal in its catch block. Properties share no state and are independent, so they can be read
 * in any order and as often as needed. Each read performs a fresh lookup.
 */
namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// The key inside FindResource is what matters, and it need not match the property name.
    /// RevitDesingLimits reads "PK-RevitDesignLimits", so renaming the property is harmless but
    /// editing that key is not. When no resource is found, FindResource throws. The catch-all then
    /// returns the default; for PleaseSelectPointCloudInstance that is "Please select point cloud
    /// instance.". Some defaults contain the \n escape, so the C# fallback text shows as two lines.
    /// Any exception, including one from a null Application.Current, lands in the same catch.
    /// </summary>
    public static class LangDictPK
    {
        #region OnePoint
        /// <summary>
        /// The default value is: "Select the points with mouse click by rectangular window."
        /// </summary>
        public static string PushButtonTooltipSelectPoints { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipSelectPoints").ToString(); } catch (System.Exception) { return "Select the points with mouse click by rectangular window."; } } }

        /// <summary>
        /// The default value is: "Select the points between the start and end levels."
        /// </summary>
        public static string PushButtonTooltipSelectLevels { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipSelectLevels").ToString(); } catch (System.Exception) { return "Select the points between the start and end levels."; } } }

        /// <summary>
        /// The default value is: "Undo recent selection."
        /// </summary>
        public static string PushButtonTooltipUndo { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipUndo").ToString(); } catch (System.Exception) { return "Undo recent selection."; } } }

        /// <summary>
        /// The default value is: "Redo the recent undo selection."
        /// </summary>
        public static string PushButtonTooltipRedo { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipRedo").ToString(); } catch (System.Exception) { return "Redo the recent undo selection."; } } }

        /// <summary>
        /// The default value is: "Clear all applied selections of all point clouds."
        /// </summary>
        public static string PushButtonTooltipClearAll { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipClearAll").ToString(); } catch (System.Exception) { return "Clear all applied selections of all point clouds."; } } }

        /// <summary>
        /// The default value is: "Show/Hide all point clouds for active view."
        /// </summary>
        public static string PushButtonTooltipShowHide { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipShowHide").ToString(); } catch (System.Exception) { return "Show/Hide all point clouds for active view."; } } }

        /// <summary>
        /// The default value is: "Imports the .dxf file into the family selected by user."
        /// </summary>
        public static string PushButtonTooltipImportDXF { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipImportDXF").ToString(); } catch (System.Exception) { return "Imports the .dxf file into the family selected by user."; } } }

        /// <summary>
        /// The default value is: "Import ASCII point cloud file in current opened document."
        /// </summary>
        public static string PushButtonTooltipImportASCII { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipImportASCII").ToString(); } catch (System.Exception) { return "Import ASCII point cloud file in current opened document."; } } }

        /// <summary>
        /// The default value is: "Export point cloud data in dxf or ascii file format."
        /// </summary>
        public static string PushButtonTooltipExport { get { try { return System.Windows.Application.Current.FindResource("PK-PushButtonTooltipExport").ToString(); } catch (System.Exception) { return "Export point cloud data in dxf or ascii file format."; } } }

        /// <summary>
        /// The default value is: "Select Points"
        /// </summary>
        public static string SelectPoints { get { try { return System.Windows.Application.Current.FindResource("PK-SelectPoints").ToString(); } catch (System.Exception) { return "Select Points"; } } }

        /// <summary>
        /// The default value is: "Select Between Levels"
        /// </summary>
        public static string SelectBetweenLevels { get { try { return System.Windows.Application.Current.FindResource("PK-SelectBetweenLevels").ToString(); } catch (System.Exception) { return "Select Between Levels"; } } }

        /// <summary>
        /// The default value is: "Undo"
        /// </summary>
        public static string Undo { get { try { return System.Windows.Application.Current.FindResource("PK-Undo").ToString(); } catch (System.Exception) { return "Undo"; } } }

        /// <summary>
        /// The default value is: "Redo"
        /// </summary>
        public static string Redo { get { try { return System.Windows.Application.Current.FindResource("PK-Redo").ToString(); } catch (System.Exception) { return "Redo"; } } }

        /// <summary>
        /// The default value is: "Show/Hide"
        /// </summary>
        public static string ShowHide { get { try { return System.Windows.Application.Current.FindResource("PK-ShowHide").ToString(); } catch (System.Exception) { return "Show/Hide"; } } }

        /// <summary>
        /// The default value is: "Import DXF File"
        /// </summary>
        public static string ImportDXFFile { get { try { return System.Windows.Application.Current.FindResource("PK-ImportDXFFile").ToString(); } catch (System.Exception) { return "Import DXF File"; } } }

        /// <summary>
        /// The default value is: "Import ASCII point cloud file"
        /// </summary>
        public static string ImportASCII { get { try { return System.Windows.Application.Current.FindResource("PK-ImportASCII").ToString(); } catch (System.Exception) { return "Import ASCII point cloud file"; } } }

        /// <summary>
        /// The default value is: "Select region of cloud for highlighting"
        /// </summary>
        public static string SelectRegionCloudForHighlighting { get { try { return System.Windows.Application.Current.FindResource("PK-SelectRegionCloudForHighlighting").ToString(); } catch (System.Exception) { return "Select region of cloud for highlighting"; } } }

        /// <summary>
        /// The default value is: "Geometry line creation failed."
        /// </summary>
        public static string GeometryLineCreationFailed { get { try { return System.Windows.Application.Current.FindResource("PK-GeometryLineCreationFailed").ToString(); } catch (System.Exception) { return "Geometry line creation failed."; } } }

        /// <summary>
        /// The default value is: "Please change from perspective to orthographic projection mode for performing selection."
        /// </summary>
        public static string PleaseChangeFromPerspectiveToOrthographic { get { try { return System.Windows.Application.Current.FindResource("PK-PleaseChangeFromPerspectiveToOrthographic").ToString(); } catch (System.Exception) { return "Please change from perspective to orthographic projection mode for performing selection."; } } }

        /// <summary>
        /// The default value is: "Please close the family editor, insert the Point Cloud file \nand then try again."
        /// </summary>
        public static string PleaseCloseTheFamilyEditor { get { try { return System.Windows.Application.Current.FindResource("PK-PleaseCloseTheFamilyEditor").ToString(); } catch (System.Exception) { return "Please close the family editor, insert the Point Cloud file \nand then try again."; } } }

        /// <summary>
        /// The default value is: "Please select point cloud instance."
        /// </summary>
        public static string PleaseSelectPointCloudInstance { get { try { return System.Windows.Application.Current.FindResource("PK-PleaseSelectPointCloudInstance").ToString(); } catch (System.Exception) { return "Please select point cloud instance."; } } }

        /// <summary>
        /// The default value is: "Please insert the Point Cloud file \nand then try again."
        /// </summary>
        public static string PleaseInsertPointCloud { get { try { return System.Windows.Application.Current.FindResource("PK-PleaseInsertPointCloud").ToString(); } catch (System.Exception) { return "Please insert the Point Cloud file \nand then try again."; } } }

        /// <summary>
        /// The default value is: "Pointcloud Lower Bound"
        /// </summary>
        public static string PointCloudLowerBound { get { try { return System.Windows.Application.Current.FindResource("PK-PointCloudLowerBound").ToString(); } catch (System.Exception) { return "Pointcloud Lower Bound"; } } }

        /// <summary>
        /// The default value is: "Pointcloud Upper Bound"
        /// </summary>
        public static string PointCloudUpperBound { get { try { return System.Windows.Application.Current.FindResource("PK-PointCloudUpperBound").ToString(); } catch (System.Exception) { return "Pointcloud Upper Bound"; } } }

        /// <summary>
        /// The default value is: "Please choose different offset values since levels choosen are same."
        /// </summary>
        public static string PleaseChooseDifferentOffset { get { try { return System.Windows.Application.Current.FindResource("PK-PleaseChooseDifferentOffset").ToString(); } catch (System.Exception) { return "Please choose different offset values since levels choosen are same."; } } }

        /// <summary>
        /// The default value is: "An error has occurred. All geometry in the Revit model should be within 10 miles or 16 kilometers of the model's internal origin."
        /// </summary>
        public static string RevitDesingLimits { get { try { return System.Windows.Application.Current.FindResource("PK-RevitDesignLimits").ToString(); } catch (System.Exception) { return "An error has occurred. All geometry in the Revit model should be within 10 miles or 16 kilometers of the model's internal origin."; } } }
        #endregion
    }
}
