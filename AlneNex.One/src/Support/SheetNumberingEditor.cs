/*
 * Builds new sheet numbers from the chosen parameters, custom text and optional counters.
 * AddCounter appends a counter entry that carries the starting number the user typed, and
 * ApplyChanges passes one shared BuildSheetNumberRequest to the renumbering service for every
 * item. When the selection has no counter, items left sharing a number are grouped, and every
 * member after the first gets an occurrence number, checked against the numbers of all document
 * sheets and placeholders.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Support
{
    /// <summary>
    /// Parameter view model for sheet numbering parameters.
    /// </summary>
    internal class SheetNumberingEditor<G> : ScopedSheetBase<G>, ICounterSheetViewModel<G>, IParametersScopeProvider<G>, ISheetItemsSource<G>
        where G : ISheetModel
    {
        /// <summary>
        /// Kept as the text the user typed; only emptiness is checked before it is copied into a
        /// counter entry.
        /// </summary>
        private string? _counterStartingNumber;
        private readonly ISheetRenumberingService _renumberingService;
        private readonly IPlaceholderRepository _placeholderRepository;
        private readonly ICommand? _addCounterCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="SheetNumberingEditor{G}"/> class.
        /// </summary>
        /// <param name="placeholderRepository">Repository for accessing placeholder items.</param>
        public SheetNumberingEditor(ISheetRenumberingService renumberingService, IPlaceholderRepository placeholderRepository)
            : base()
        {
            this._renumberingService = renumberingService;
            this._placeholderRepository = placeholderRepository;
            // Uses the same window predicate as the inherited separator and field commands.
            this._addCounterCommand = new CommandBase(AddCounter, _ => true);
        }

        public string? CounterStartingNumber
        {
            get => _counterStartingNumber;
            set => SetProperty(ref _counterStartingNumber!, value);
        }

        /// <summary>
        /// Gets the command to add a counter parameter to the selection.
        /// </summary>
        public ICommand AddCounterCmd => _addCounterCommand;

        /// <summary>
        /// Adds a counter parameter to the selection list.
        /// </summary>
        private void AddCounter()
        {
            // Blank input adds nothing, and any other text, including non-digits, is copied
            // unchanged into Counter. For example, typing 5 adds an entry shown as 'Counter
            // (Starting Number: 5)'.
            if (!string.IsNullOrEmpty(CounterStartingNumber))
                this.UsedParameters.Add(new CounterParameter
                {
                    DisplayName = $"Counter (Starting Number: {CounterStartingNumber})",
                    StartingNumber = CounterStartingNumber,
                    Type = SelectionParameterType.Counter
                });
        }

        /// <summary>
        /// Runs in two passes: every item is renumbered first, and duplicate numbers are resolved
        /// afterwards only when no counter is used.
        /// </summary>
        protected override void ApplyChanges()
        {
            // Use the group parameters to build the sheet number request
            BuildSheetNumberRequest request = new
            (
                parameters: UsedParameters,
                defaultFieldSeparator: this.DefaultFieldSeparator,
                includeSeparators: this.DefaultSeparatorChecked
            );

            // First, handle regular occurrences
            foreach (ISheetModel sheet in this.ItemsToHandle)
            {
                // The same request is reused for each sheet, in list order.
                _renumberingService.BuildSheetNumber(sheet, request);
            }

            // Check if we have any counter parameters in the selection
            bool hasCounter = UsedParameters.Any(p => p.Type == SelectionParameterType.Counter);
            // A single counter entry anywhere in the selection ends the method here, so any equal
            // numbers among the items stay as the first pass left them.
            if (hasCounter) return; // Counter parameters already handle occurrences

            // For non-counter selections, handle sheets with duplicate numbers
            var duplicateGroups = ItemsToHandle
                .GroupBy(s => s.SheetNumber)
                .Where(g => g.Count() > 1)
                .Select(g => g.ToList());

            // The grouping reads SheetNumber only when this deferred query is enumerated, which is
            // after the first pass. Both Any and the foreach below run the query again, and
            // numbers that occur only once are dropped.
            if (duplicateGroups.Any())
            {
                // Document sheets and placeholders are combined into one list, which is built once
                // and only when a duplicate exists.
                var allSheets = SheetsRepository.Sheets.Cast<ISheetModel>().Concat(_placeholderRepository.GetAll()).ToList();

                // Apply occurrence numbers to support duplicates
                foreach (var group in duplicateGroups)
                {
                    // Reset for each group and passed by ref, so the service can carry it from one
                    // member to the next.
                    int expectedOccurrenceNumber = 1;

                    // Skip the first item since it already has the correct number
                    for (int i = 1; i < group.Count; i++)
                    {
                        // The set is rebuilt from allSheets before each member, using SheetNumber
                        // as read at that moment. Starting the loop at index 1 leaves the first
                        // sheet of each group with its number.
                        var existingNumbers = new HashSet<string>(
                    allSheets.Select(s => s.SheetNumber)
);


                        // Handle duplicates with a custom occurrence number application method
                        _renumberingService.SetUniqueSheetNumber(group[i], existingNumbers, ref expectedOccurrenceNumber);
                    }
                }
            }
        }
    }
}
