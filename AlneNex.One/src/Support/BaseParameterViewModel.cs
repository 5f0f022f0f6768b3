/*
 * Provides the shared editor state for building names from parameters: a default separator with
 * its checkbox, two custom text boxes, and the chosen parameters held in UsedParameters from
 * ParametersViewModelBase. The two commands turn the custom text into separator or field entries
 * and append them to UsedParameters. The overrides give the base class its inputs: the available
 * list combines sheet-scope parameters of the item type with project-bound shared parameters, and
 * the starting selection is always empty. Subclasses fill ItemsToHandle and implement
 * ApplyChanges, which can run only once at least one entry is used. ScopedSheetBase adds a source
 * label and a scope fixed from the item type.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Support
{
    /// <summary>
    /// Base view model for handling parameter selection with standardized UI features.
    /// </summary>
    /// <typeparam name="G">The type of items being handled.</typeparam>
    internal class ParameterEditorBase<G> : ParametersViewModelBase, ISheetItemsSource<G>
    {
        // ====================================================================================================
        // FIELDS - Instance fields
        // ====================================================================================================

        private string? _customSeparator;
        private string? _customField;
        /// <summary>
        /// Set after the first load so that the base loading in OnWindowLoaded runs only once per
        /// instance; it is protected, so subclasses can read or reset it.
        /// </summary>
        protected bool IsInitialized;
        private string _SourceLabel;
        /// <summary>
        /// Separator placed between parts when DefaultSeparatorChecked is true; subclasses pass
        /// both values into their name or number requests.
        /// </summary>
        private string _DefaultSeparator = "-";
        private bool _defaultSeparatorChecked = true;
        /// <summary>
        /// Starts as an empty list, so applying before a caller assigns items loops over nothing.
        /// </summary>
        private IList<G> _itemsToHandle = new List<G>();
        private readonly ICommand _addCustomSeparatorCommand;
        private readonly ICommand _addCustomFieldCommand;

        // ====================================================================================================
        // CONSTRUCTORS - Constructor methods
        // ====================================================================================================

        /// <summary>
        /// Initializes a new instance of the ParameterEditorBase class.
        /// </summary>
        public ParameterEditorBase()
        {
            // Both commands use the window-level CanExecute predicate, so they are enabled and
            // disabled together with the other commands that share it.
            this._addCustomSeparatorCommand = new CommandBase(AddCustomSeparator, _ => true);
            this._addCustomFieldCommand = new CommandBase(AddCustomField, _ => true);
        }

        /// <summary>
        /// Holds the items that the apply step renames or renumbers. The setter replaces the list
        /// reference without going through SetProperty, unlike the text properties below.
        /// </summary>
        public IList<G> ItemsToHandle
        {
            get => _itemsToHandle;
            set => _itemsToHandle = value;
        }

        public string SourceLabel
        {
            get => _SourceLabel;
            // Only subclasses set this; ScopedSheetBase and ViewRenamingEditor assign it in their
            // constructors.
            protected set => _SourceLabel = value;
        }

        public string DefaultFieldSeparator
        {
            get => _DefaultSeparator;
            set => SetProperty(ref _DefaultSeparator!, value);
        }

        public string? CustomFieldSeparator
        {
            get => _customSeparator;
            set => SetProperty(ref _customSeparator!, value);
        }

        public string? CustomField
        {
            get => _customField;
            set => SetProperty(ref _customField!, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the default separator is checked.
        /// </summary>
        public bool DefaultSeparatorChecked
        {
            get => _defaultSeparatorChecked;
            set => SetProperty(ref _defaultSeparatorChecked, value);
        }

        /// <summary>
        /// Command for adding a custom separator to the parameter selection.
        /// </summary>
        public ICommand AddCustomSeparatorCmd => _addCustomSeparatorCommand;

        /// <summary>
        /// Command for adding a custom field to the parameter selection.
        /// </summary>
        public ICommand AddCustomFieldCmd => _addCustomFieldCommand;

        /// <summary>
        /// Runs the base loading once and clears the custom text fields.
        /// </summary>
        protected override void OnWindowLoaded()
        {
            // Later loads of the same instance skip the base loading and only reset the text boxes
            // below.
            if (!IsInitialized)
            {
                base.OnWindowLoaded();
                IsInitialized = true;
            }

            // clear texting fields
            CustomField = CustomFieldSeparator = string.Empty;
        }

        /// <summary>
        /// Adds a custom separator parameter to the parameter selection.
        /// </summary>
        private void AddCustomSeparator()
        {
            // Null or empty text adds nothing, so pressing the button with a blank box does
            // nothing; whitespace-only text passes this check and is added.
            if (!string.IsNullOrEmpty(CustomFieldSeparator))
                AddCustomParameter(this.CustomFieldSeparator!, SelectionParameterType.DummySeparator);
        }

        /// <summary>
        /// Adds a custom field parameter to the parameter selection.
        /// </summary>
        private void AddCustomField()
        {
            if (!string.IsNullOrEmpty(CustomField))
                AddCustomParameter(this.CustomField!, SelectionParameterType.DummyField);
        }

        /// <summary>
        /// Creates a selection parameter with the specified value and type and 
        /// adds it to the selected parameters collection.
        /// </summary>
        /// <param name="value">The value for the parameter.</param>
        /// <param name="type">The type of the parameter.</param>
        private void AddCustomParameter(string value, SelectionParameterType type)
        {
            // The entered text becomes the display name and no source parameter is attached. Each
            // call creates a new entry, so adding the same text twice gives two entries in the
            // selection.
            SelectionParameter newParameter = new()
            {
                DisplayName = value,
                Type = type
            };

            UsedParameters.Add(newParameter);
        }

        /// <summary>
       /// Gets the available parameters from document and project sources.
       /// Combines parameters from different sources and sorts them by type and name.
       /// </summary>
       /// <returns>Enumerable of available parameters</returns>
        protected override IEnumerable<SelectionParameter> LoadAvailableParameters()
        {
            // Get parameter from both source
            var sheetParameters = ParametersManagerService.Instance
                .GetParametersForInstanceType<G>(SetActionType.All);

            // The project information parameters of the active document are added. The combined
            // list is then ordered by Type first and by
            // DisplayName within each type. For example, two entries of one type named 'Zone' and
            // 'Area' come out as 'Area', then 'Zone'.
            var projectParameters = ParametersManagerService.Instance.AllParameters.Where(p => p.Type == SelectionParameterType.ProjectInformation);

            // Combine parameter from both sources
            var combinedParameters = sheetParameters.Concat(projectParameters);

            // sort combination from both sources
            return combinedParameters
                .OrderBy(p => p.Type)
                .ThenBy(p => p.DisplayName);
        }

        /// <summary>
        /// Gets the initially used parameters, which is an empty collection.
        /// </summary>
        /// <returns>An empty collection of selection parameters</returns>
        protected override IEnumerable<SelectionParameter> LoadUsedParameters()
        {
            // Every editor starts with no chosen parameters; users build the selection from the
            // available list and the custom commands.
            return [];
        }

        /// <summary>
        /// Checks if the changes can be applied.
        /// </summary>
        /// <param name="arg">Command parameter.</param>
        /// <returns>True if selection is not empty, otherwise false.</returns>
        protected override bool CanApplyChanges(object? arg)
        {
            // Any used entry counts, including custom separators and fields, so a selection made
            // only of one custom separator still enables apply.
            return UsedParameters is not null && UsedParameters.Count > 0;
        }

    }

    /// <summary>
    /// Parameter editor for sheet items that exposes the parameter scope of its item type.
    /// </summary>
    /// <typeparam name="G">The type of sheet models being handled.</typeparam>
    internal class ScopedSheetBase<G> : ParameterEditorBase<G>, IParametersScopeProvider<G>, ISheetItemsSource<G>
        where G : ISheetModel
    {
        /// <summary>
        /// Set once in the constructor from the item type and never changed afterwards.
        /// </summary>
        private readonly ParametersScope _scope;

        public ScopedSheetBase()
        {
            SourceLabel = Holder3482.GetLabel();
            // Compares G with SheetInfo: a match gives Sheets, and any other item type gives
            // Placeholders.
            _scope = typeof(G) != typeof(SheetInfo)
                ? ParametersScope.Placeholders
                : ParametersScope.Sheets;
        }

        public ParametersScope Scope => _scope;
    }
}
