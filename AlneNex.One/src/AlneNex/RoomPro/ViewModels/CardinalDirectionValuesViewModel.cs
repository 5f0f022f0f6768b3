/*
 * Holds one editable label view model for each of the eight compass directions, built from saved
 * naming settings, and turns them back into settings on request. Each label reports its error
 * changes here, and this class then raises a HasErrors change and ValidationStateChanged. Whether
 * a label may add its own error depends on two flags: no label does until SetLoaded(true), and the
 * four diagonal labels do only while IncludeIntercardinalDirections is on. Changing either flag
 * revalidates all eight labels before notifying.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AlneNex.One.Commons.ViewModels;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Models;

namespace AlneNex.RoomPro.ViewModels
{
    public class
        CardinalDirectionValuesViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed to each label, which uses it as the message of its invalid-characters error.
        /// </summary>
        private readonly string _viewNamePattern;
        private bool _includeIntercardinalDirections;
        /// <summary>
        /// Stays false until SetLoaded(true); while false no label adds its own error, whatever its
        /// text contains.
        /// </summary>
        private bool _includePropertiesInValidation;
        private readonly DirectionValueViewModel _northDirection;
        private readonly DirectionValueViewModel _eastDirection;
        private readonly DirectionValueViewModel _southDirection;
        private readonly DirectionValueViewModel _westDirection;
        private readonly DirectionValueViewModel _northEastDirection;
        private readonly DirectionValueViewModel _southEastDirection;
        private readonly DirectionValueViewModel _southWestDirection;
        private readonly DirectionValueViewModel _northWestDirection;
        /// <summary>
        /// Kept in clockwise order from north; HasErrors always checks these, but the intercardinal
        /// list only while diagonals are included.
        /// </summary>
        private readonly IReadOnlyList<DirectionValueViewModel> _cardinalDirections;
        private readonly IReadOnlyList<DirectionValueViewModel> _intercardinalDirections;

        /// <summary>
        /// The only way to build this view model from outside, since the constructor is private.
        /// </summary>
        internal static CardinalDirectionValuesViewModel Create(
            CardinalDirectionNamingSettings settings,
            string viewNamePattern)
        {
            return new CardinalDirectionValuesViewModel(settings, viewNamePattern);
        }

        private CardinalDirectionValuesViewModel(
            CardinalDirectionNamingSettings settings,
            string viewNamePattern)
        {
            // Must be assigned before the labels below are created, because each label copies it
            // in its constructor.
            _viewNamePattern = viewNamePattern;
            _includeIntercardinalDirections = settings.IncludeIntercardinalDirections;

            _northDirection = CreateDirectionValueViewModel(
                SortingDirections.North,
                settings.NorthValue,
                false);
            _eastDirection = CreateDirectionValueViewModel(
                SortingDirections.East,
                settings.EastValue,
                false);
            _southDirection = CreateDirectionValueViewModel(
                SortingDirections.South,
                settings.SouthValue,
                false);
            _westDirection = CreateDirectionValueViewModel(
                SortingDirections.West,
                settings.WestValue,
                false);

            // The diagonal labels are created even when diagonals are off, so their saved values
            // survive and come back if the option is turned on.
            _northWestDirection = CreateDirectionValueViewModel(
                SortingDirections.NorthWest,
                settings.NorthWestValue,
                true);
            _northEastDirection = CreateDirectionValueViewModel(
                SortingDirections.NorthEast,
                settings.NorthEastValue,
                true);
            _southWestDirection = CreateDirectionValueViewModel(
                SortingDirections.SouthWest,
                settings.SouthWestValue,
                true);
            _southEastDirection = CreateDirectionValueViewModel(
                SortingDirections.SouthEast,
                settings.SouthEastValue,
                true);

            _cardinalDirections = new DirectionValueViewModel[]
            {
                _northDirection,
                _eastDirection,
                _southDirection,
                _westDirection
            };

            _intercardinalDirections = new DirectionValueViewModel[]
            {
                _northEastDirection,
                _southEastDirection,
                _southWestDirection,
                _northWestDirection
            };
        }

        /// <summary>
        /// Raised right after the HasErrors change notification, whenever a label's errors change
        /// or either flag changes.
        /// </summary>
        public
            event EventHandler
            ValidationStateChanged;

        public bool
            IncludeIntercardinalDirections
        {
            get => _includeIntercardinalDirections;
            set
            {
                // Only a real change revalidates and notifies; setting the current value again
                // does nothing.
                if (SetProperty(ref _includeIntercardinalDirections, value))
                {
                    OnIncludeIntercardinalDirectionsChanged();
                }
            }
        }

        public
            DirectionValueViewModel
            NorthDirection
            => _northDirection;

        public
            DirectionValueViewModel
            EastDirection
            => _eastDirection;

        public
            DirectionValueViewModel
            SouthDirection
            => _southDirection;

        public
            DirectionValueViewModel
            WestDirection
            => _westDirection;

        public
            DirectionValueViewModel
            NorthEastDirection
            => _northEastDirection;

        public
            DirectionValueViewModel
            SouthEastDirection
            => _southEastDirection;

        public
            DirectionValueViewModel
            SouthWestDirection
            => _southWestDirection;

        public
            DirectionValueViewModel
            NorthWestDirection
            => _northWestDirection;

        public
            IReadOnlyList<DirectionValueViewModel>
            CardinalDirections
            => _cardinalDirections;

        public
            IReadOnlyList<DirectionValueViewModel>
            IntercardinalDirections
            => _intercardinalDirections;

        public
            bool
            HasErrors
        {
            get
            {
                // Any error on one of the four main labels makes the result true whatever the
                // diagonal flag says.
                if (_cardinalDirections.Any(x => x.HasErrors))
                {
                    return true;
                }

                // Example: with diagonals off, an invalid north-east label is ignored and this
                // returns false; after diagonals are turned on it returns true.
                return _includeIntercardinalDirections &&
                       _intercardinalDirections.Any(x => x.HasErrors);
            }
        }

        private DirectionValueViewModel CreateDirectionValueViewModel(
            SortingDirections direction,
            string displayLabel,
            bool isIntercardinal)
        {
            // The lambda reads both flags each time the label validates, not when it is created,
            // so later flag changes apply without rebuilding the label.
            DirectionValueViewModel directionValueViewModel =
                new DirectionValueViewModel(
                    direction,
                    displayLabel,
                    direction.GetToolTip(),
                    _viewNamePattern,
                    () => ShouldIncludeDirectionDisplayValues(isIntercardinal));

            // Every label forwards its error changes here, so any change reaches
            // NotifyOnValidationErrors.
            directionValueViewModel.ErrorsChanged += OnDirectionValueErrorsChanged;

            return directionValueViewModel;
        }

        private bool ShouldIncludeDirectionDisplayValues(
            bool isDirectionIntercardinal)
        {
            // Before SetLoaded(true), every label is told not to add its own error.
            if (!_includePropertiesInValidation)
            {
                return false;
            }

            // Example: once loaded with diagonals off, north gets true and south-west false; with
            // diagonals on, both get true.
            return !isDirectionIntercardinal || _includeIntercardinalDirections;
        }

        private void OnIncludeIntercardinalDirectionsChanged()
        {
            // All eight are revalidated because each label's check reads both flags; a single
            // notification follows.
            foreach (DirectionValueViewModel directionViewModel in _cardinalDirections.Concat(
                         _intercardinalDirections))
            {
                directionViewModel.RevalidateValue();
            }

            NotifyOnValidationErrors();
        }

        /// <summary>
        /// Turns label error checking on or off and revalidates at once, so labels that already
        /// hold bad text report it as soon as loading completes.
        /// </summary>
        internal void SetLoaded(bool value)
        {
            _includePropertiesInValidation = value;
            OnIncludeIntercardinalDirectionsChanged();
        }

        internal CardinalDirectionNamingSettings BuildSettings()
        {
            // Copies the current text of all eight labels whether or not any has errors, so
            // diagonal values are kept even while diagonals are off.
            CardinalDirectionNamingSettings settings =
                new CardinalDirectionNamingSettings();
            settings.IncludeIntercardinalDirections =
                IncludeIntercardinalDirections;
            settings.NorthValue =
                _northDirection.Value;
            settings.EastValue =
                _eastDirection.Value;
            settings.SouthValue =
                _southDirection.Value;
            settings.WestValue =
                _westDirection.Value;
            settings.NorthEastValue =
                _northEastDirection.Value;
            settings.SouthEastValue =
                _southEastDirection.Value;
            settings.SouthWestValue =
                _southWestDirection.Value;
            settings.NorthWestValue =
                _northWestDirection.Value;

            return settings;
        }

        private void OnDirectionValueErrorsChanged(
            object sender,
            DataErrorsChangedEventArgs e)
        {
            // Any label's error change may change the combined HasErrors result, so it is always
            // re-announced.
            NotifyOnValidationErrors();
        }

        private void NotifyOnValidationErrors()
        {
            OnPropertyChanged(nameof(HasErrors));
            // Copying the handler to a local keeps the delegate from changing between the null
            // check and the call.
            EventHandler handler =
                ValidationStateChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
