/*
 * Provides each piece of the add-in's visible wording as a read-only static string property, and
 * every property follows one pattern. The getter asks CultureProvider.GetCulture for the culture,
 * passes it with a fixed key beginning "RO-" to KeyLocator.GKeyString, and gives that result to
 * ValueReader.GetValue. The class keeps no fields, so all three calls run again on every read,
 * nothing is cached, and a culture change shows on the very next read. Any exception from any of
 * the three calls is caught and replaced by that property's own English literal, so a failure for
 * one key never affects another property.
 */
using System;
using App.Metadata;

namespace AlneNex.One.LanguageDictionary
{
    /// <summary>
    /// The class holds no state, so reading a property from any window or thread touches only the
    /// three lookup calls. To add a text, copy one property, give it a key literal that no other
    /// property uses, and write an English fallback. The lookup receives the key literal, not the
    /// property name. A property can therefore be renamed without changing which text is found, but
    /// editing its key string changes which entry is looked up.
    /// </summary>
    public static class LangDictRO
    {
        /// <summary>
        /// Here the key repeats the property name after "RO-", but only the literal matters.
        /// Several keys further down insert hyphens that their property names lack, so copy the key
        /// text exactly when moving or duplicating a property.
        /// </summary>
        public static string PushButtonTooltip
        {
            // The calls run in a fixed order. If GetCulture throws, neither GKeyString nor
            // GetValue runs, and if GKeyString throws, GetValue never runs. In every case catch
            // (Exception) takes any exception type and returns the English sentence. Only a thrown
            // exception reaches the fallback: a null or empty string that GetValue returns without
            // throwing goes straight to the caller.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PushButtonTooltip")); } catch (Exception) { return "A smart plugin to dynamically add a automatic numbering to objects."; } }
        }
        public static string WholeModel
        {
            // WholeModel, ActiveView and CurrentSelection are separate reads, and each does its
            // own culture lookup. If the culture switches between two reads, one label can come
            // back translated while the next is still in the earlier language until it is read
            // again.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-WholeModel")); } catch (Exception) { return "Whole Model"; } }
        }
        public static string ActiveView
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ActiveView")); } catch (Exception) { return "Active View"; } }
        }
        public static string CurrentSelection
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CurrentSelection")); } catch (Exception) { return "Current Selection"; } }
        }
        public static string SaveSelection
        {
            // The fallback is a fixed literal inside the catch block. Editing this English wording
            // changes only what is shown when the lookup for "RO-SaveSelection" throws. In every
            // other case the text is whatever GetValue returns.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SaveSelection")); } catch (Exception) { return "Save Selection"; } }
        }
        public static string IsolateSelection
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-IsolateSelection")); } catch (Exception) { return "Isolate Selection"; } }
        }
        public static string Categories
        {
            // Categories and the singular Category further down use different keys. Each can be
            // translated on its own even though their English fallbacks differ only by the plural
            // ending.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Categories")); } catch (Exception) { return "Categories"; } }
        }
        public static string SelectCategory
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SelectCategory")); } catch (Exception) { return "Select Category"; } }
        }
        public static string AllDisciplines
        {
            // The angle brackets are ordinary characters in a C# string literal, so "<All
            // Disciplines>" is returned with its brackets intact. No escaping is needed here,
            // unlike the same text written directly into XAML markup.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-AllDisciplines")); } catch (Exception) { return "<All Disciplines>"; } }
        }
        public static string Architecture
        {
            // Architecture through General each fall back on their own. If the lookup throws for
            // all of them, the discipline names read entirely in English. If it throws for only
            // some, the names shown together can be in mixed languages.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Architecture")); } catch (Exception) { return "Architecture"; } }
        }
        public static string Structure
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Structure")); } catch (Exception) { return "Structure"; } }
        }
        public static string Mechanical
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Mechanical")); } catch (Exception) { return "Mechanical"; } }
        }
        public static string Electrical
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Electrical")); } catch (Exception) { return "Electrical"; } }
        }
        public static string Piping
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Piping")); } catch (Exception) { return "Piping"; } }
        }
        public static string Infrastructure
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Infrastructure")); } catch (Exception) { return "Infrastructure"; } }
        }
        public static string General
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-General")); } catch (Exception) { return "General"; } }
        }
        public static string HideUnCheckedCat
        {
            // HideUnCheckedCat, HideUnCheckedFam and HideUnCheckedTypes share one wording pattern
            // but have three separate keys. A lookup that throws for one of them switches only
            // that label to English.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-HideUnCheckedCat")); } catch (Exception) { return "Hide Un-checked Categories"; } }
        }
        public static string Families
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Families")); } catch (Exception) { return "Families"; } }
        }
        public static string HideUnCheckedFam
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-HideUnCheckedFam")); } catch (Exception) { return "Hide Un-checked Families"; } }
        }
        public static string Types
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Types")); } catch (Exception) { return "Types"; } }
        }
        public static string HideUnCheckedTypes
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-HideUnCheckedTypes")); } catch (Exception) { return "Hide Un-checked Types"; } }
        }
        public static string DefineValue
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-DefineValue")); } catch (Exception) { return "Define Value"; } }
        }
        public static string Prefix
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Prefix")); } catch (Exception) { return "Prefix"; } }
        }
        public static string StartStep
        {
            // The vertical bar in "Start | Step" is literal text between the two words. Nothing
            // here splits or parses the string on it.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-StartStep")); } catch (Exception) { return "Start | Step"; } }
        }
        public static string Suffix
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Suffix")); } catch (Exception) { return "Suffix"; } }
        }
        public static string Rules
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Rules")); } catch (Exception) { return "Rules"; } }
        }
        public static string None
        {
            // None is only a property name here. It returns text, and its fallback is the word
            // "None", never a null value.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-None")); } catch (Exception) { return "None"; } }
        }
        public static string Manually
        {
            // Manually, Crossing, Vertex and Auto are short labels with longer explanations in
            // ManualToolTip, CrossingToolTip, VertexToolTip and AutoToolTip further down. Each
            // label and its tooltip are looked up under separate keys, so one can fall back to
            // English while the other is translated.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Manually")); } catch (Exception) { return "Manually"; } }
        }
        public static string Crossing
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Crossing")); } catch (Exception) { return "Crossing"; } }
        }
        public static string Vertex
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Vertex")); } catch (Exception) { return "Vertex"; } }
        }
        public static string Auto
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Auto")); } catch (Exception) { return "Auto"; } }
        }
        public static string TotalNoElementFound
        {
            // The text holds no placeholder, so the returned string itself never contains a count.
            // It also cannot be passed to string.Format with a number and expect one to appear.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-TotalNoElementFound")); } catch (Exception) { return "Total number of elements found"; } }
        }
        public static string Selected
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Selected")); } catch (Exception) { return "Selected"; } }
        }
        public static string PreviewColors
        {
            // PreviewColors, Gradient and Configure each read their own key. ConfigureTip further
            // down is a separate lookup, so the button label and its tooltip can fall back
            // independently.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PreviewColors")); } catch (Exception) { return "Preview Colors"; } }
        }
        public static string Gradient
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Gradient")); } catch (Exception) { return "Gradient"; } }
        }
        public static string Configure
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Configure")); } catch (Exception) { return "Configure"; } }
        }
        public static string Category
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Category")); } catch (Exception) { return "Category"; } }
        }
        public static string FamilyName
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-FamilyName")); } catch (Exception) { return "Family Name"; } }
        }
        public static string TypeName
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-TypeName")); } catch (Exception) { return "Type Name"; } }
        }
        public static string Numbering
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Numbering")); } catch (Exception) { return "Numbering"; } }
        }
        public static string Reset
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Reset")); } catch (Exception) { return "Reset"; } }
        }
        /// <summary>
        /// CreateLegend, CreateLegendToolTip and CreateBtn each read their own key. The English
        /// fallbacks "Create Legend" and "Create" can therefore also differ in translation.
        /// </summary>
        public static string CreateLegend
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CreateLegend")); } catch (Exception) { return "Create Legend"; } }
        }
        public static string ResetOverrides
        {
            // ResetOverrides is the label, and ClearOverridesToolTip further down explains it
            // under a different key. Renaming either property leaves its lookup unchanged because
            // only the key literal is passed.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ResetOverrides")); } catch (Exception) { return "Reset Overrides"; } }
        }
        public static string CurrentView
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CurrentView")); } catch (Exception) { return "Current View"; } }
        }
        public static string MultipleViews
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-MultipleViews")); } catch (Exception) { return "Multiple Views"; } }
        }
        public static string ApplyToViews
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ApplyToViews")); } catch (Exception) { return "Apply to Views"; } }
        }
        public static string ApplyColors
        {
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ApplyColors")); } catch (Exception) { return "Apply Colors"; } }
        }
        public static string EvaluatingInstanceParaVal
        {
            // The trailing "..." is part of the returned text. The same ending appears on the
            // other progress wordings, such as ClearingVisibility and CreatingLegend, so a
            // translation without it will look different from its English fallback.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-EvaluatingInstanceParaVal")); } catch (Exception) { return "Evaluating instance parameters values..."; } }
        }
        public static string PleaseProvideNameSavedSelection 
        { 
            // The English fallback here is the short label "Selection Name", not a full request.
            // Whatever the lookup returns for "RO-PleaseProvideNameSavedSelection" replaces it
            // completely, so the two need not match in length or form.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseProvideNameSavedSelection")); } catch (Exception) { return "Selection Name"; } }
        }
        public static string Parameters 
        { 
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Parameters")); } catch (Exception) { return "Parameters"; } }
        }
        public static string BuildCustomVal
        { 
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-BuildCustomVal")); } catch (Exception) { return "Build custom value from these Parameter"; } }
        }
        public static string FieldSeparator 
        { 
            // FieldSeparator, CustomField and CustomValue are three separate lookups. A failure in
            // one does not change the language of the other two labels.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-FieldSeparator")); } catch (Exception) { return "Field Separator"; } }
        }
        public static string CustomField 
        { 
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CustomField")); } catch (Exception) { return "Custom Field"; } }
        }
        public static string CustomValue 
        { 
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CustomValue")); } catch (Exception) { return "Custom Value"; } }
        }
        public static string ResetCountOnParameterChange 
        { 
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ResetCountOnParameterChange")); } catch (Exception) { return "Reset Count on parameter change"; } }
        }
        public static string ResetCountOnParameterChangeToolTip 
        { 
            // The "\n" in the fallback gives a line break in the English text only. A translated
            // value contains a break only if GetValue returns one, because nothing here inserts
            // it.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ResetCountOnParameterChangeToolTip")); } catch (Exception) { return "When the value of the parameters change (e.g. new level)\n the count is reset to the start value"; } }
        }
        public static string ResetParameters 
        { 
            // As with AllDisciplines, the angle brackets in "<Selected Parameters>" are literal
            // characters and are returned as they stand.
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ResetParameters")); } catch (Exception) { return "<Selected Parameters>"; } }
        }
        public static string Recent 
        { 
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Recent")); } catch (Exception) { return "Recent"; } }
        }
        public static string IncludeProjectInfoPara
        { 
            get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-IncludeProjectInfoPara")); } catch (Exception) { return "Include Project Information Parameters"; } }
        }

        /// <summary>
        /// From here on each property is written on a single line. The behaviour is identical to
        /// the expanded form above: the same call order, the same catch-all handler and the same
        /// fallback on any exception.
        /// </summary>
        public static string ClearToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ClearToolTip")); } catch (Exception) { return "Remove all values from selected parameter."; } } }
        public static string CreateLegendToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CreateLegendToolTip")); } catch (Exception) { return "Create a legend view based on the colors from the table view. Colors are based on the parameter value."; } } }
        public static string ClearOverridesToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ClearOverridesToolTip")); } catch (Exception) { return "Clear visibility/graphics overrides applied in the Active View or in multiple views."; } } }
        /// <summary>
        /// ApplyToViewsToolTip and ApplyColorsToolTip differ in whether they speak of selected
        /// views or the Active View. Each has its own key, so one can be translated while the other
        /// shows English.
        /// </summary>
        public static string ApplyToViewsToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ApplyToViewsToolTip")); } catch (Exception) { return "Apply instance based color overrides to elements in selected views (if they exist)."; } } }
        public static string ApplyColorsToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ApplyColorsToolTip")); } catch (Exception) { return "Apply instance based color overrides to elements in the Active View."; } } }

        public static string ApplyToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ApplyToolTip")); } catch (Exception) { return "Apply modifications to instance parameters presented in the table view."; } } }

        /// <summary>
        /// ManualToolTip's key is "RO-ManualToolTip", while the matching label above uses
        /// "RO-Manually". The keys are not built from one another, so each must be written out in
        /// full.
        /// </summary>
        public static string ManualToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ManualToolTip")); } catch (Exception) { return "Manually select elements in the model to apply the numbering value. You will be able to apply incremental and non-incremental values."; } } }
        /// <summary>
        /// The fallback sentence is long and has no line breaks. Any wrapping on screen depends on
        /// how it is displayed, not on this string.
        /// </summary>
        public static string CrossingToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CrossingToolTip")); } catch (Exception) { return "To renumber elements draw a detail line and all elements of the that fit criteria above will be numbered. If the line touches the element it will be counted."; } } }
        public static string VertexToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-VertexToolTip")); } catch (Exception) { return "To renumber elements draw a line and all elements that line endpoints (vertex) touch will be numbered. Line drawing direction/orientation will be taken into account."; } } }
        public static string AutoToolTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-AutoToolTip")); } catch (Exception) { return "Random place unique number is chosen elements in the model. Values will be directly applied to the parameter you chose above."; } } }

        /// <summary>
        /// AddRuleTip and the other "Tip" properties end in Tip rather than ToolTip, and their keys
        /// follow their own names. Copy the key literal rather than rebuilding it from a naming
        /// habit.
        /// </summary>
        public static string AddRuleTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-AddRuleTip")); } catch (Exception) { return "Define a rule for the value that will be placed. Combine start, step, exiting, and custom parameters and save for later reuse."; } } }

        public static string IsolationTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-IsolationTip")); } catch (Exception) { return "Isolate/Unisolates the currently selected elements."; } } }
        public static string SectionBoxTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SectionBoxTip")); } catch (Exception) { return "You have the ability to use existing or to duplicate 3D View. Visualize only filtered elements or all elements within Section Box with ability to define offset from marked elements."; } } }

        /// <summary>
        /// The "\n" splits the English fallback into a short first sentence and a longer
        /// explanation. As with the other multi-line texts, a translation has a break only if the
        /// looked-up value carries one.
        /// </summary>
        public static string SaveSelectionTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SaveSelectionTip")); } catch (Exception) { return "Save currently selected elements as a set.\nAfter a group of elements is selected, you can save a group as a set to retrieve later. When saving, you name the set for future reference."; } } }

        public static string ConfigureTip { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ConfigureTip")); } catch (Exception) { return "Create new gradient color ramps, control default color brightness and to visualize or not edges of the geometry."; } } }

        public static string ClearingVisibility { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ClearingVisibility")); } catch (Exception) { return "Clearing visibility/graphics..."; } } }
        /// <summary>
        /// VisibilityResetSuccessfully and VisibilityUpdatedSuccessfully are separate keys with
        /// near-identical English. Each falls back on its own when its lookup throws.
        /// </summary>
        public static string VisibilityResetSuccessfully { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-VisibilityResetSuccessfully")); } catch (Exception) { return "Visibility/Graphics reset successfully."; } } }
        public static string VisibilityUpdatedSuccessfully { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-VisibilityUpdatedSuccessfully")); } catch (Exception) { return "Visibility/Graphics updated successfully."; } } }

        public static string ApplyingOrderingValues { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ApplyingOrderingValues")); } catch (Exception) { return "Applying ordering values..."; } } }
        /// <summary>
        /// The single word "All" has its own key, "RO-All", separate from AllDisciplines and
        /// AllColumns. Each can be translated in a different form and falls back independently.
        /// </summary>
        public static string All { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-All")); } catch (Exception) { return "All"; } } }
        public static string PleaseSelectAtLeastOneViewToApplyColors { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneViewToApplyColors")); } catch (Exception) { return "Please select at least one view to apply colors to."; } } }
        /// <summary>
        /// The text carries two composite-format placeholders. For example, string.Format with the
        /// values 25 and 3 turns the fallback into "Total number of views 25 | selected 3". A
        /// translation must keep both {0} and {1}: a placeholder index with no matching argument
        /// makes string.Format throw a FormatException.
        /// </summary>
        public static string TotalNumberViewsNSelected { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-TotalNumberViewsNSelected")); } catch (Exception) { return "Total number of views {0} | selected {1}"; } } }
        public static string PleaseSelectAtLeastOneViewToReset { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneViewToReset")); } catch (Exception) { return "Please select at least one view to reset overrides."; } } }

        public static string CreatingLegend { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CreatingLegend")); } catch (Exception) { return "Creating Legend..."; } } }
        public static string UpdatingLegend { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-UpdatingLegend")); } catch (Exception) { return "Updating Legend..."; } } }
        /// <summary>
        /// Created and Updated fall back to lowercase single words, unlike the capitalised labels
        /// above. A translation should keep whatever case the surrounding wording needs, since
        /// nothing here changes case.
        /// </summary>
        public static string Created { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Created")); } catch (Exception) { return "created"; } } }
        public static string Updated { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Updated")); } catch (Exception) { return "updated"; } } }
        /// <summary>
        /// LegendCreated and LegendUpdated are full sentences under their own keys. They do not
        /// reuse Created or Updated, so the short and long forms can be translated separately.
        /// </summary>
        public static string LegendCreated { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-LegendCreated")); } catch (Exception) { return "Legend created successfully."; } } }
        public static string LegendUpdated { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-LegendUpdated")); } catch (Exception) { return "Legend updated successfully."; } } }
        public static string CreateBtn { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CreateBtn")); } catch (Exception) { return "Create"; } } }
        /// <summary>
        /// The angle brackets in "&lt;All Columns&gt;" are literal, as with the other bracketed
        /// entries.
        /// </summary>
        public static string AllColumns { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-AllColumns")); } catch (Exception) { return "<All Columns>"; } } }
        public static string ParameterValue { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ParameterValue")); } catch (Exception) { return "Parameter Value"; } } }
        /// <summary>
        /// The property name drops the hyphen that the key keeps:
        /// "RO-PleaseSelectAtLeastOneElement-CreateLegend". The same holds for the other
        /// Element/Instance pairs below, so when copying one, write the key literal rather than
        /// deriving it from the property name.
        /// </summary>
        public static string PleaseSelectAtLeastOneElementCreateLegend { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneElement-CreateLegend")); } catch (Exception) { return "Please select at least one element type to populate a list to create legend for."; } } }
        public static string PleaseSelectAtLeastOneInstanceCreateLegend { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneInstance-CreateLegend")); } catch (Exception) { return "Please select at least one instance to create legend for."; } } }
        public static string PleaseSelectAtLeastOneElementApplyColors { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneElement-ApplyColors")); } catch (Exception) { return "Please select at least one element type to populate a list to apply colors."; } } }
        public static string PleaseSelectAtLeastOneInstanceApplyColors { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneInstance-ApplyColors")); } catch (Exception) { return "Please select at least one instance to apply colors."; } } }

        /// <summary>
        /// Update and Add are single words under their own keys. Each returns its English word only
        /// when its own lookup throws.
        /// </summary>
        public static string Update { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Update")); } catch (Exception) { return "Update"; } } }
        public static string Add { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Add")); } catch (Exception) { return "Add"; } } }

        /// <summary>
        /// SureToDeleteColorRamp and SureToDeleteRule further down are separate keys. Their
        /// fallbacks name different objects, so each confirmation question is translated on its
        /// own.
        /// </summary>
        public static string SureToDeleteColorRamp { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SureToDeleteColorRamp")); } catch (Exception) { return "Are you sure you want to delete this Color Ramp?"; } } }

        public static string ElementsAreRenumbered { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ElementsAreRenumbered")); } catch (Exception) { return "Elements are renumbered successfully."; } } }

        /// <summary>
        /// There is one placeholder, and the text contains escaped quotes and a line break. For
        /// example, string.Format with "A101" yields: Detail number "A101" is already in use on
        /// this sheet, then a new line, then the question. A translation must keep {0}, and any
        /// literal brace in it would have to be doubled for string.Format to accept it.
        /// </summary>
        public static string ViewportDetailNumberConflictMessage { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ViewportDetailNumberConflictMessage")); } catch (Exception) { return "Detail number \"{0}\" is already in use on this sheet.\nDo you want to reorder viewports on the sheet to resolve conflicts and apply your changes?"; } } }


        /// <summary>
        /// The figure 10 appears only inside this sentence. Changing it here changes the wording
        /// shown and nothing else in this class.
        /// </summary>
        public static string ConfirmTakeLongTime { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ConfirmTakeLongTime")); } catch (Exception) { return "You want to open more than 10 views. This can be time consuming process. Are you sure you want to proceed?"; } } }
        /// <summary>
        /// The key is "RO-OpenView-Single", with a hyphen the property name lacks. OpenViews below
        /// uses the plain "RO-OpenViews", so the singular and plural forms are separate entries.
        /// </summary>
        public static string OpenViewSingle { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-OpenView-Single")); } catch (Exception) { return "Open View"; } } }
        public static string OpenViews { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-OpenViews")); } catch (Exception) { return "Open Views"; } } }
        public static string LegendNameConvertedToString { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-LegendNameConvertedToString")); } catch (Exception) { return "Legend name coverted to string."; } } }
        public static string LegendNameCannotBeEmpty { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-LegendNameCannotBeEmpty")); } catch (Exception) { return "Legend name cannot be empty."; } } }
        /// <summary>
        /// In the C# literal "\\" produces a single backslash, so the user sees "\ : { } [ ] | ;
        /// &lt; &gt; ? ` ~". The braces are literal. Passing this text to string.Format would raise
        /// a FormatException, so it has to be shown as returned.
        /// </summary>
        public static string LegendContainsSpecialCharacters { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-LegendContainsSpecialCharacters")); } catch (Exception) { return "Legend name cannot contain any of the following characters: \\ : { } [ ] | ; < > ? ` ~"; } } }
        public static string SelectAtLeastOneColumn { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SelectAtLeastOneColumn")); } catch (Exception) { return "Select at least one column to make a legend."; } } }
        public static string LegendAlreadyExists { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-LegendAlreadyExists")); } catch (Exception) { return "A Legend with this name already exists!"; } } }
        /// <summary>
        /// The four Rule messages mirror the four Legend messages above under separate keys. A
        /// translation for one does not carry over to its counterpart.
        /// </summary>
        public static string RuleNameConvertedToString { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-RuleNameConvertedToString")); } catch (Exception) { return "Rule name coverted to string."; } } }
        public static string RuleNameCannotBeEmpty { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-RuleNameCannotBeEmpty")); } catch (Exception) { return "Rule name cannot be empty."; } } }
        /// <summary>
        /// The character list matches the Legend version, with the same single backslash after
        /// unescaping. The braces likewise make the text unfit for string.Format.
        /// </summary>
        public static string RuleContainsSpecialCharacters { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-RuleContainsSpecialCharacters")); } catch (Exception) { return "Rule name cannot contain any of the following characters: \\ : { } [ ] | ; < > ? ` ~"; } } }
        public static string RuleAlreadyExists { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-RuleAlreadyExists")); } catch (Exception) { return "A rule with this name already exists!"; } } }
        /// <summary>
        /// The fallback states the requirement only; it holds no placeholder for the rejected
        /// value.
        /// </summary>
        public static string ValueMustBeAnInteger { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ValueMustBeAnInteger")); } catch (Exception) { return "Value must be an integer."; } } }
        /// <summary>
        /// Both keys carry a "ContextMenu-" segment with a hyphen that the property names do not
        /// have. Keep that exact spelling when copying these entries.
        /// </summary>
        public static string ContextMenuUnisolateFamilies { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ContextMenu-UnisolateFamilies")); } catch (Exception) { return "Unisolate Instances Of Highlighted Families"; } } }
        public static string ContextMenuIsolateFamilies { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ContextMenu-IsolateFamilies")); } catch (Exception) { return "Isolate Instances Of Highlighted Families"; } } }
        public static string PleaseSelectOneOrMoreElementsToIsolate { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectOneOrMoreElementsToIsolate")); } catch (Exception) { return "Please select one or more elements to isolate."; } } }
        public static string SelectFamily { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SelectFamily")); } catch (Exception) { return "Select Family"; } } }
        public static string SelectType { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SelectType")); } catch (Exception) { return "Select Type"; } } }
        public static string EvaluatingRule { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-EvaluatingRule")); } catch (Exception) { return "Evaluating rule..."; } } }
        public static string ApplyingDefinedValue { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ApplyingDefinedValue")); } catch (Exception) { return "Applying defined value..."; } } }
        public static string SureToDeleteRule { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SureToDeleteRule")); } catch (Exception) { return "Are you sure you want to delete this Rule?"; } } }
        /// <summary>
        /// The ClearParaVal, ApplyOrder, ApplyColors and CreateLegend message pairs each split into
        /// an element-type version and an instance version with their own keys. The right wording
        /// therefore depends on which property is read, not on any argument.
        /// </summary>
        public static string PleaseSelectAtLeastOneElementClearParaVal { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneElement-ClearParaVal")); } catch (Exception) { return "Please select at least one element type to clear parameter value."; } } }
        public static string PleaseSelectAtLeastOneInstanceClearParaVal { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneInstance-ClearParaVal")); } catch (Exception) { return "Please select at least one instance to clear parameter value."; } } }
        /// <summary>
        /// One placeholder sits inside escaped quotes after a line break. For example,
        /// string.Format with "Mark" gives a first line ending in "from" and a second line reading
        /// "Mark" parameter in the model?. A translation has to keep {0} for the name to appear.
        /// </summary>
        public static string SureToRemoveValueParaInModel { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-SureToRemoveValueParaInModel")); } catch (Exception) { return "Are you sure you want to remove values from\n\"{0}\" parameter in the model?"; } } }
        public static string PleaseSelectAtLeastOneElementApplyOrder { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneElement-ApplyOrder")); } catch (Exception) { return "Please select at least one element type to populate a list to apply order."; } } }
        public static string PleaseSelectAtLeastOneInstanceApplyOrder { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleaseSelectAtLeastOneInstance-ApplyOrder")); } catch (Exception) { return "Please select at least one instance to apply order."; } } }
        public static string NoChangesFound { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-NoChangesFound")); } catch (Exception) { return "No changes found."; } } }
        public static string ModificationApplied { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ModificationApplied")); } catch (Exception) { return "Modifications were applied successfully."; } } }
        /// <summary>
        /// This text is a full sentence with no placeholder. The returned string does not depend on
        /// any view, only on the culture and the key.
        /// </summary>
        public static string NoAvailableElementsInCurrentView { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-NoAvailableElementsInCurrentView")); } catch (Exception) { return "There is no available elements in current view."; } } }
        public static string CollectingCommonParameters { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-CollectingCommonParameters")); } catch (Exception) { return "Collecting common parameters..."; } } }
        /// <summary>
        /// The fallback is a lowercase fragment ending in a period, "instance parameters.", and it
        /// can read as the tail of a longer sentence. A translation should keep that form for it to
        /// read the same way.
        /// </summary>
        public static string InstanceParameters { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-InstanceParameters")); } catch (Exception) { return "instance parameters."; } } }
        public static string NoCommonParaFound { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-NoCommonParaFound")); } catch (Exception) { return "No common parameters found!"; } } }
        public static string Edit { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-Edit")); } catch (Exception) { return "Edit"; } } }
        /// <summary>
        /// The apostrophe in "can't" needs no escaping inside a C# string literal.
        /// </summary>
        public static string ReadOnlyPropertyCanNotChanged { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ReadOnlyPropertyCanNotChanged")); } catch (Exception) { return "Read-only property can't be changed"; } } }
        public static string PleasePickElementToNumbered { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-PleasePickElementToNumbered")); } catch (Exception) { return "Please pick next element to be numbered."; } } }
        /// <summary>
        /// InstanceHasDefinedValue and InstanceUptoDate are two distinct states under separate
        /// keys. Each is looked up in full on every read.
        /// </summary>
        public static string InstanceHasDefinedValue { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-InstanceHasDefinedValue")); } catch (Exception) { return "Instance has defined value that can be applied."; } } }
        public static string InstanceUptoDate { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-InstanceUptoDate")); } catch (Exception) { return "Instance is up-to-date."; } } }
        /// <summary>
        /// As with every property here, this last entry reads the culture afresh. It returns its
        /// English sentence only when one of the three lookup calls throws.
        /// </summary>
        public static string ParameterDoesNotExistsInCategories { get { try { return ValueReader.GetValue(KeyLocator.GKeyString(CultureProvider.GetCulture(), "RO-ParameterDoesNotExistsInCategories")); } catch (Exception) { return "Parameter does not exist in the project for the selected categories"; } } }


    }
}
