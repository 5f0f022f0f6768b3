/*
 * Supplies the display texts for sheet, view, view-range and view-template tools as read-only
 * static string properties, and resolves each one again on every read. Two lookup styles sit side
 * by side. The try/catch getters get the current culture from CultureProvider, pass it with a key
 * to KeyLocator.Locate, read the located entry with ValueReader.Read, and return a built-in
 * English literal if any of those steps throws. The expression-bodied getters pass a key and an
 * English default to ResourceWithDefault.GetValue in one call. No field is kept, so the properties share no
 * state and can be read in any order.
 */
using App.Metadata;
using System;

namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// Language Dictionary for SheetGen
    /// </summary>
    public static class LangDictSG
    {
        #region [Push Button Tool Tips]
        /// <summary>
        /// Gets the Tooltip text for Push Button for Sheet management.
        /// </summary>
        public static string PushButtonTooltipSheetGen
        {
            get
            {
                // The catch covers the whole chain, not just a missing key: a failure to get the
                // culture, locate the key or read the value all end in the English text below.
                try
                {
                    // The key has the form "tool prefix-name"; "SG-" marks sheet-tool texts, and
                    // the resource entry must carry exactly this string for a translation to be
                    // found.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-PushButtonTooltipSheetGen"));
                }
                catch (Exception)
                {
                    // Returned for every language whenever the lookup throws, so editing this
                    // literal changes the English fallback only, never a translation.
                    return "SheetGen helps you to manage Sheets in the model. Provides functionality to create, modify and delete sheets, manage assigned views and revisions.";
                }
            }
        }

        /// <summary>
        /// Gets the Tooltip text for Push Button for View management.
        /// </summary>
        public static string PushButtonTooltipViewManager
        {
            get
            {
                try
                {
                    // Same three-step lookup as the sheet tooltip, with its own key; nothing read
                    // here is cached, so a language change is picked up on the next read.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-PushButtonTooltipViewManager"));
                }
                catch (Exception)
                {
                    return "ViewManager helps you to manage views in the model. Navigate views, modify views and associated parameters.";
                }
            }
        }
        #endregion
        /// <summary>
        /// Gets the Value of SheetNumber while creating and duplicate the sheets.
        /// </summary>
        public static string SheetNumberDuplicate
        {
            get
            {
                try
                {
                    // Shown when a new or duplicated sheet would take a number that is already in
                    // use.
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-SheetNumberDuplicate"));
                }
                catch (Exception)
                {
                    return "A sheet with the same number already exists in the document.";
                }
            }
        }

        /// <summary>
        /// Provides UI label for Overwrite sheet with duplicate number type dialogs. (1/2)
        /// </summary>
        public static string SheetNumberDuplicateOverwrite
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-SheetNumberDuplicateOverwrite"));
                }
                catch (Exception)
                {
                    // The embedded "\n" splits the dialog text into two lines, and the leading
                    // space on the second line is part of the text.
                    return "There are duplicated sheet numbers which already exists in the document.\n Do you want to overwrite it?";
                }
            }
        }

        /// <summary>
        /// Provides UI label for Overwrite sheet with duplicate number type dialogs. (2/2)
        /// </summary>
        public static string SheetNumberDuplicateOverwrite2
        {
            // Here the key and the English default go together to ResourceWithDefault.GetValue, with no
            // try/catch in this getter, so the getter alone does not settle what comes back when
            // the key is missing; the default uses "\r\n" as its line break.
            get => ResourceWithDefault.GetValue("SG-SheetNumberDuplicateOverwrite2", 
                                    "Some sheet numbers already exist in the document and may be overwritten.\r\nDo you want to proceed?");
        }

        /// <summary>
        /// Gets the Value when a user tries to delete all views.
        /// </summary>
        public static string UnableToDeleteAllViews
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-UnableToDeleteAllViews"));
                }
                catch (Exception)
                {
                    // Fallback wording for refusing to delete every open view at once.
                    return "Deleting all open views in a project is not allowed.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when a Dependent child views are deleted.
        /// </summary>
        public static string DependentChildViewDeletion
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-DependentChildViewDeletion"));
                }
                catch (Exception)
                {
                    // {0} is a format placeholder for the parent view name; for example
                    // string.Format with "Level 1" gives "This view is deleted as a result of
                    // deleting its parent view Level 1."; a translation must keep {0} or
                    // string.Format throws a FormatException.
                    return "This view is deleted as a result of deleting its parent view {0}.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when reference view in sheet are deleted.
        /// </summary>
        public static string ReferenceViewInSheetDeleted
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-ReferenceViewInSheetDeleted"));
                }
                catch (Exception)
                {
                    // {0} is filled with the sheet name and stays inside the single quotes; for
                    // example "A101" yields "...referenced in sheet 'A101' is deleted...".
                    return "An instance/reference of this view that is referenced in sheet '{0}' is deleted as a result of deleting this view.";
                }
            }
        }

        /// <summary>
        /// Gets the Value when View can not be duplicated.
        /// </summary>
        public static string ViewCanNotDuplicated
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-ViewCanNotDuplicated"));
                }
                catch (Exception)
                {
                    // {0} follows the text with only a space before it, so the caller's value is
                    // appended directly, e.g. "View cannot be duplicated Section 3".
                    return "View cannot be duplicated {0}";
                }
            }
        }

        /// <summary>
        /// Gets the Value to concat as dependent text with "Duplicated with associated dependent views".
        /// </summary>
        public static string ViewAsDependent
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-ViewAsDependent"));
                }
                catch (Exception)
                {
                    // A sentence fragment meant to be joined to a "Duplicated…" text, so it starts
                    // in lower case and ends with its own full stop.
                    return "as dependent.";
                }
            }
        }

        /// <summary>
        /// Gets the Value to concat as dependent text with "Duplicated with Detailing".
        /// </summary>
        public static string ViewWithDetailing
        {
            get
            {
                try
                {
                    return ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "SG-ViewWithDetailing"));
                }
                catch (Exception)
                {
                    // Same kind of fragment as the dependent text, for the "with detailing"
                    // duplication variant.
                    return "with detailing.";
                }
            }
        }

        /// <summary>
        /// Gets the default designer label.
        /// </summary>
        public static string DefaultDesigner
        {
            // Default role label, looked up with "SG-DefaultDesigner"; the approver, checker and
            // author labels below follow the same pattern with their own keys.
            get => ResourceWithDefault.GetValue("SG-DefaultDesigner", "Designer");
        }

        /// <summary>
        /// Gets the default approver label.
        /// </summary>
        public static string DefaultApprover
        {
            get => ResourceWithDefault.GetValue("SG-DefaultApprover", "Approver");
        }

        /// <summary>
        /// Gets the default checker label.
        /// </summary>
        public static string DefaultChecker
        {
            get => ResourceWithDefault.GetValue("SG-DefaultChecker", "Checker");
        }

        /// <summary>
        /// Default author label, resolved through ResourceWithDefault.GetValue with the key "SG-DefaultAuthor"
        /// and "Author" as the English default.
        /// </summary>
        public static string DefaultAuthor
        {
            get => ResourceWithDefault.GetValue("SG-DefaultAuthor", "Author");
        }

        #region [Common]
        /// <summary>
        /// Gets the 3D Views Prefix
        /// </summary>
        public static string ThreeDView
        {
            get
            {
                // Declared without a value; both the try and the catch branch assign it, so the
                // compiler treats it as definitely assigned at the single return.
                string strFPrefix;
                try
                {
                    // "Common-" keys hold names shared across tools, here the label used as a
                    // prefix for 3D views.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-3DView"));
                }
                catch (Exception)
                {
                    strFPrefix = "3D View";
                }

                // One return after the try/catch gives the same result as returning in each
                // branch.
                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the FloorPlan Prefix
        /// </summary>
        public static string FloorPlan
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Same pattern as the 3D view prefix; each view-type prefix below differs only
                    // in key and English fallback.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-FloorPlan"));
                }
                catch (Exception)
                {
                    strFPrefix = "Floor Plan";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Engineering plan prefix
        /// </summary>
        public static string EngineeringPlan
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for engineering plan views, with "Engineering Plan" as the fallback.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-EngineeringPlan"));
                }
                catch (Exception)
                {
                    strFPrefix = "Engineering Plan";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the AreaPlan prefix
        /// </summary>
        public static string AreaPlan
        {
            get
            {
                string strFPrefix;
                try
                {
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-AreaPlan"));
                }
                catch (Exception)
                {
                    strFPrefix = "Area Plan";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Ceiling Plan prefix
        /// </summary>
        public static string CeilingPlan
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for ceiling plan views; a failed lookup yields "Ceiling Plan".
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-CeilingPlan"));
                }
                catch (Exception)
                {
                    strFPrefix = "Ceiling Plan";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Elevation Prefix
        /// </summary>
        public static string Elevation
        {
            get
            {
                string strFPrefix;
                try
                {
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Elevation"));
                }
                catch (Exception)
                {
                    strFPrefix = "Elevation";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Section Prefix
        /// </summary>
        public static string Section
        {
            get
            {
                string strFPrefix;
                try
                {
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Section"));
                }
                catch (Exception)
                {
                    strFPrefix = "Section";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the detail prefix
        /// </summary>
        public static string Detail
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for detail views, falling back to "Detail".
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Detail"));
                }
                catch (Exception)
                {
                    strFPrefix = "Detail";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Schedule Prefix
        /// </summary>
        public static string Schedule
        {
            get
            {
                string strFPrefix;
                try
                {
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Schedule"));
                }
                catch (Exception)
                {
                    strFPrefix = "Schedule";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the DraftingView Prefix
        /// </summary>
        public static string DraftingView
        {
            get
            {
                string strFPrefix;
                try
                {
                    // The English fallback has a space ("Drafting View") while the key is written
                    // as one word.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-DraftingView"));
                }
                catch (Exception)
                {
                    strFPrefix = "Drafting View";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the DrawingSheet Prefix
        /// </summary>
        public static string DrawingSheet
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for drawing sheets, with "Drawing Sheet" as the English fallback.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-DrawingSheet"));
                }
                catch (Exception)
                {
                    strFPrefix = "Drawing Sheet";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Legend Prefix
        /// </summary>
        public static string Legend
        {
            get
            {
                string strFPrefix;
                try
                {
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Legend"));
                }
                catch (Exception)
                {
                    strFPrefix = "Legend";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Report Prefix
        /// </summary>
        public static string Report
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for report views, falling back to "Report".
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Report"));
                }
                catch (Exception)
                {
                    strFPrefix = "Report";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the CostReport Prefix
        /// </summary>
        public static string CostReport
        {
            get
            {
                string strFPrefix;
                try
                {
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-CostReport"));
                }
                catch (Exception)
                {
                    strFPrefix = "Cost Report";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the LoadsReport Prefix
        /// </summary>
        public static string LoadsReport
        {
            get
            {
                string strFPrefix;
                try
                {
                    // The key is "Common-LoadReport", not a spelling that follows the property
                    // name, so a search for the property name alone will not find the resource
                    // entry.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-LoadReport"));
                }
                catch (Exception)
                {
                    strFPrefix = "Loads Report";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the PresureLoss Prefix
        /// </summary>
        public static string PresureLossReport
        {
            get
            {
                string strFPrefix;
                try
                {
                    // The key and the fallback are spelled exactly as written here, and the
                    // resource entry must match that spelling.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-PresureLossReport"));
                }
                catch (Exception)
                {
                    strFPrefix = "Presure Loss Report";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Panel Schedule Prefix
        /// </summary>
        public static string PanelSchedule
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for panel schedules, falling back to "Panel Schedule".
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-PanelSchedule"));
                }
                catch (Exception)
                {
                    strFPrefix = "Panel Schedule";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Column Schedule Prefix
        /// </summary>
        public static string ColumnSchedule
        {
            get
            {
                string strFPrefix;
                try
                {
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-ColumnSchedule"));
                }
                catch (Exception)
                {
                    strFPrefix = "Column Schedule";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Gets the Walkthrough prefix
        /// </summary>
        public static string Walkthrough
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for walkthrough views, with "Walkthrough" as the fallback.
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Walkthrough"));
                }
                catch (Exception)
                {
                    strFPrefix = "Walkthrough";
                }

                return strFPrefix;
            }

        }

        /// <summary>
        /// Gets the Rendering Prefix
        /// </summary>
        public static string Rendering
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Looks up the rendering view prefix under "Common-Rendering".
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-Rendering"));
                }
                catch (Exception)
                {
                    strFPrefix = "Rendering";
                }

                return strFPrefix;
            }

        }

        /// <summary>
        /// Gets the SystemsAnalysisReport Prefix
        /// </summary>
        public static string SystemsAnalysisReport
        {
            get
            {
                string strFPrefix;
                try
                {
                    // Prefix for systems analysis reports, falling back to "Systems Analysis
                    // Report".
                    strFPrefix = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-SystemsAnalysisReport"));
                }
                catch (Exception)
                {
                    strFPrefix = "Systems Analysis Report";
                }

                return strFPrefix;
            }
        }

        /// <summary>
        /// Message shown when the printer cannot be reached, resolved with the same culture, key
        /// and read chain and an English fallback.
        /// </summary>
        public static string PrintManagerAccessError
        {
            get
            {
                string sMessage;

                try
                {
                    sMessage = ValueReader.Read(KeyLocator.Locate(CultureProvider.GetCurrent(), "Common-PrintManagerAccessError"));
                }
                catch (Exception)
                {
                    // The fallback text names the host application and this tool and tells the
                    // user to change the default printer and restart.
                    sMessage = "An error occurred when accessing your printer.To fix it, change your default printer, restart Revit, and try to run SheetGen again.";
                }

                return sMessage;
            }
        }
        #endregion
        /// <summary>
        /// Provides UI label for clear sheet manager catching dialog.
        /// </summary>
        public static string SG_SureToClearCaching
        {
            // Confirmation text before cached sheet data is cleared; "SG-" keys belong to the
            // sheet tool.
            get => ResourceWithDefault.GetValue("SG-SureToClearCaching", "Are you sure you want to clear cached data?");
        }

        /// <summary>
        /// Provides UI label for get view range confirmation for display
        /// </summary>
        public static string ConfirmationToSet
        {
            // "VR-" keys belong to the view-range texts; this one asks for confirmation before a
            // view range is changed.
            get => ResourceWithDefault.GetValue("VR-ConfirmationToSet", "Are you sure, you want to change view range.");
        }

        /// <summary>
        /// Provides UI label for progress bar 
        /// </summary>
        public static string ProgressBarText
        {
            // Short progress-bar label shown while view ranges are being changed.
            get => ResourceWithDefault.GetValue("VR-ProgressBar", "Changing...");
        }

        /// <summary>
        /// Provides UI label for TopClipPlane is set below the Cutplane
        /// </summary>
        public static string TopPlaneBelowCutPlane
        {
            // Together with the next three messages, names a plane-order case the texts report:
            // top below cut, cut below bottom, bottom below depth, and depth below top.
            get => ResourceWithDefault.GetValue("VR-TopPlaneSetBelowCutplane", "Top clip plane is set below the cut plane.");
        }

        /// <summary>
        /// Provides UI label for CutClipPlane is set Below Bottom plane
        /// </summary>
        public static string CutPlaneBelowBottomPlane
        {
            // Reported when the cut plane lies below the bottom plane.
            get => ResourceWithDefault.GetValue("VR-CutSetBelowBottomplane", "Cut clip plane is set below the Bottom plane.");
        }

        /// <summary>
        /// Provides UI label for BottomClipPlane is set below Depth Plane
        /// </summary>
        public static string BottomPlaneBelowDepthPlane
        {
            // Reported when the bottom plane lies below the view depth plane.
            get => ResourceWithDefault.GetValue("VR-BottomPlaneSetBelowDepthplane", "Bottom clip plane is set below the View Depth plane.");
        }

        /// <summary>
        /// Provides UI label for miscelleneous issue for Viewrange
        /// </summary>
        public static string MiscellaneousIssue
        {
            // Generic message for a view-range problem that matches none of the plane-order cases.
            get => ResourceWithDefault.GetValue("VR-MiscellaneousIssue", "Miscellaneous Issue.");
        }

        /// <summary>
        /// Provides UI label for Sucess confirmation for Viewrange 
        /// </summary>
        public static string Confirmation
        {
            // Success text after a view range has been changed.
            get => ResourceWithDefault.GetValue("VR-Confirmation", "View Range is Changed.");
        }

        /// <summary>
        /// Provides UI label for Associated level
        /// </summary>
        public static string AssociatedLevel
        {
            // Level choices for view-range planes: the associated level, the level above or below,
            // unlimited, or keeping the default.
            get => ResourceWithDefault.GetValue("VR-AssociatedLevel", "Associated Level");
        }

        /// <summary>
        /// Provides UI label for levelabove level
        /// </summary>
        public static string LevelAbove
        {
            get => ResourceWithDefault.GetValue("VR-LevelAbove", "Level Above");
        }

        /// <summary>
        /// Provides UI label for level below
        /// </summary>
        public static string LevelBelow
        {
            get => ResourceWithDefault.GetValue("VR-LevelBelow", "Level Below");
        }

        /// <summary>
        /// Provides UI label for unlimited level
        /// </summary>
        public static string Unlimited
        {
            get => ResourceWithDefault.GetValue("VR-Unlimited", "Unlimited");
        }

        /// <summary>
        /// Provides UI label for keepdefault level
        /// </summary>
        public static string keepDefault
        {
            // The property name starts in lower case, unlike its neighbours, so callers must use
            // it exactly as spelled.
            get => ResourceWithDefault.GetValue("VR-Keepdefault", "Keep Default");
        }

        /// <summary>
        /// Provides UI label for ToPlane level
        /// </summary>
        public static string TopLevel
        {
            // The key is "VR-TolLevel" as written, and the resource entry must use that exact key.
            get => ResourceWithDefault.GetValue("VR-TolLevel", "Top Level");
        }

        /// <summary>
        /// Provides UI label for BottomPlane leveL
        /// </summary>
        public static string BottomLevel
        {
            // Labels for the bottom, depth and cut plane level pickers use "VR-" keys named after
            // each plane.
            get => ResourceWithDefault.GetValue("VR-BottomLevel", "Bottom Level");
        }

        /// <summary>
        /// Provides UI label for DepthPlane plane level
        /// </summary>
        public static string DepthLevel
        {
            get => ResourceWithDefault.GetValue("VR-DepthLevel", "Depth Level");
        }

        /// <summary>
        /// Provides UI label for Cutplane plane level
        /// </summary>
        public static string CutLevel
        {
            get => ResourceWithDefault.GetValue("VR-CutLevel", "Cut Plane Level");
        }

        /// <summary>
        /// Provides UI label for Viewtemplate all discipline
        /// </summary>
        public static string AllDiscipline
        {
            // "VT-" keys hold view-template filter labels; this is the filter entry that covers
            // every discipline.
            get => ResourceWithDefault.GetValue("VT-AllDiscipline", "All Discipline");
        }

        /// <summary>
        /// Provides UI label for all view type
        /// </summary>
        public static string AllViewType
        {
            // Filter entry that covers every view type.
            get => ResourceWithDefault.GetValue("VT-AllViewType", "All View Type");
        }

        /// <summary>
        /// Provides UI label for total view in view maanger
        /// </summary>
        public static string TotalView
        {
            // Count labels shared between view and template lists use "Common-" keys; the template
            // keys are shortened to TViewTemplate and SViewTemplate.
            get => ResourceWithDefault.GetValue("Common-TotalViews", "Total Views");
        }

        /// <summary>
        /// Provides UI label for selected views in view manager
        /// </summary>
        public static string SelectViews
        {
            get => ResourceWithDefault.GetValue("Common-SelectViews", "Selected Views");
        }

        /// <summary>
        /// Provides UI label for total view templates in ViewManger
        /// </summary>
        public static string TotalViewTemplate
        {
            get => ResourceWithDefault.GetValue("Common-TViewTemplate", "Total View Templates");
        }

        /// <summary>
        /// Provides UI label for view template in view manager
        /// </summary>
        public static string SelectViewsTemplate
        {
            get => ResourceWithDefault.GetValue("Common-SViewTemplate", "Selected View Templates");
        }

        /// <summary>
        /// Provides UI label for multiple info 
        /// </summary>
        public static string Multiple
        {
            // Single word shown where the selected items hold differing values.
            get => ResourceWithDefault.GetValue("Common-Multiple", "Multiple");
        }

        /// <summary>
        /// Provides UI label For Depth plane set below the top planes
        /// </summary>
        public static string DepthPlaneBelowTopPlane
        {
            // Fourth plane-order message, for a view depth plane below the top clip plane.
            get => ResourceWithDefault.GetValue("VR-DepthPlaneBelowTopPlane", "View Depth plane is set below the Top clip plane.");
        }

        /// <summary>
        /// Provides UI label for Structual plan for STU plan in ViewRange
        /// </summary>
        public static string StructuralPlan
        {
            // Label for structural plan views in the view-range list.
            get => ResourceWithDefault.GetValue("VR-StructuralPlan", "Structural Plan");
        }

        /// <summary>
        /// Provides UI label for Selected View Template Count for view template tab
        /// </summary>
        public static string TTStatusMessage
        {
            // "TT-" keys belong to the view-template property transfer; {0} takes the total
            // template count and {1} the number of views using the chosen origin template, e.g. 12
            // and 4 give "Total View Templates: 12 | Number of views assigned to selected origin
            // View Template: 4".
            get => ResourceWithDefault.GetValue("TT-StatusMessage", "Total View Templates: {0} | Number of views assigned to selected origin View Template: {1}");
        }

        /// <summary>
        /// Provides UI label for inform the parameter has no parameter in origin for view template tab
        /// </summary>
        public static string TTWarringOrigin
        {
            // {0} is the parameter name missing from the origin template.
            get => ResourceWithDefault.GetValue("TT-ParaNotExistInOrigin", "The Parameter {0} doesn't exist in Origin View Template");
        }

        /// <summary>
        /// Provides UI labe rfor inforn properties does not exist in destination for view template tab
        /// </summary>
        public static string TTWarringDestination
        {
            // Two placeholders: {0} is the parameter name and {1} the destination template name,
            // so both values must be passed in that order.
            get => ResourceWithDefault.GetValue("TT-ParaNotExistInDestination", "The Parameter {0} doesn't exist in Destination View Template {1}");
        }

        /// <summary>
        /// Provides UI label for sucess mesaage for view template tab
        /// </summary>
        public static string TTSuccesMesasage
        {
            // Success text after properties have been transferred to the destination templates.
            get => ResourceWithDefault.GetValue("TT-SucussMesasage", "Properties transferred successfully");
        }

        /// <summary>
        /// Provides UI label for select origin please for view template tab
        /// </summary>
        public static string Please
        {
            // A single word with no sentence around it, so any joining with other texts happens
            // wherever it is used.
            get => ResourceWithDefault.GetValue("Common-Please", "Please");
        }

        /// <summary>
        /// Porvides UI label for select origin template in view template tab
        /// </summary>
        public static string TTSelectOriginTemplate
        {
            // Prompts for the three selections the transfer needs: origin template, origin
            // properties and destination template.
            get => ResourceWithDefault.GetValue("TT-OriginTemplate", "Select Origin Template");
        }

        /// <summary>
        /// Porvides UI label for select origin properties for view template tab
        /// </summary>
        public static string TTSelectOriginProp
        {
            get => ResourceWithDefault.GetValue("TT-Properites", "Select Origin Properties");
        }

        /// <summary>
        /// Porvides UI label for select destination template from select destiatanion template for view template tab
        /// </summary>
        public static string TTSelectDestinationTemplate
        {
            get => ResourceWithDefault.GetValue("TT-DestinationTemplate", "Select Destination Template");
        }

        /// <summary>
        /// Porvides UI label for destination template in view template tab
        /// </summary>
        public static string TTDestinationTemplate
        {
            // Column or group headings for the destination template and the properties.
            get => ResourceWithDefault.GetValue("TT-DTemplate", "Destination Template");
        }

        /// <summary>
        /// Porvides UI label for Properties in view template tab
        /// </summary>
        public static string TTProperties
        {
            get => ResourceWithDefault.GetValue("TT-Prop", "Properties");
        }

        /// <summary>
        /// Porvides UI label for and in view template tab
        /// </summary>
        public static string And
        {
            // The conjunction is in lower case so that it can sit mid-sentence.
            get => ResourceWithDefault.GetValue("Common-And", "and");
        }

        /// <summary>
        /// Provides a message box text in sheet manager that empty sheet views is not applicable.
        /// </summary>
        public static string SheetEmptyViewWarning
        {
            // Warning shown when a sheet's view list would contain an empty entry.
            get => ResourceWithDefault.GetValue("SG-SheetEmptyViewWarning", "Sheet views cannot contain empty view.");
        }

        /// <summary>
        /// Gets the message where number revert failed.
        /// </summary>
        public static string UnableToRevertSheetNumber
        {
            // Only a key goes to TextResources.GetText, with no English literal here, so the text
            // for a missing key is decided entirely by TextResources.
            get => TextResources.GetText("SG-UnableToRevertSheetNumber");
        }

        /// <summary>
        /// Gets the message where corrupted number were modified.
        /// </summary>
        public static string CorruptedSheetNumberFound
        {
            // Same key-only lookup through TextResources, for the message about sheet numbers that
            // were found corrupted and changed.
            get => TextResources.GetText("SG-CorruptedSheetNumberFound");
        }

        /// <summary>
        /// Gets the message for sheet with duplicated number in the collection group
        /// </summary>
        public static string SheetNumberDuplicateInCollection
        {
            // {0} takes the collection name inside escaped double quotes; for example "Phase 1"
            // gives "...already exists in the \"Phase 1\" collection." as displayed text with real
            // quotes.
            get => ResourceWithDefault.GetValue("SG-SheetNumberDuplicateInCollection", "A sheet with the same number already exists in the \"{0}\" collection.");
        }
    }
}
