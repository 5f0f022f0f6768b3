/*
 * Holds the manual-renumbering window's state and steps a text value by the signed Multiplier
 * through RuleService.ApplyRule, then rebuilds TotalValue from the selected rule or as Prefix +
 * Value + Suffix. WindowLoaded packs the selected instances and current values into an
 * ApplyOrderManuallyEvent, subscribes to its Changed event, queues it and raises the host's
 * external event, so later steps also arrive through OrderManually_Changed. Setting TotalValue
 * publishes the new text on RefreshOrderingValue and raises property change, while the other plain
 * setters raise no change notification here.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;
using AlneNex.One.Revit;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.ReOrdering.Core.Extensions;
using Support;

namespace AlneNex.One.ReOrdering.Core.ViewModels
{
    public class OrderManuallyViewModel : ViewModelBase, IOrderManuallyViewModel
    {
        private string _totalValue;
        private string _multiplier;
        private string _prefix;
        private string _suffix;
        private string _value;
        private ObservableCollection<Instance> _instances;
        private Action _onClose;
        private bool _isRulesChecked;
        private Rule _selectedRule;
        private LeadingZero _leadingZeroValue;
        /// <summary>
        /// Starts true, so Changed callbacks step the value until the user turns this off.
        /// </summary>
        private bool _autoIncrement = true;

        public string Multiplier
        {
            get => _multiplier;
            set => _multiplier = value;
        }

        public string Prefix
        {
            get => _prefix;
            set => _prefix = value;
        }

        public string Suffix
        {
            get => _suffix;
            set => _suffix = value;

        }

        public string Value
        {
            get => _value;
            set => _value = value;
        }

        public string TotalValue
        {
            get => _totalValue;
            set
            {
                // Assigning the same text again publishes nothing and raises no notification.
                if (string.Equals(_totalValue, value)) return;
                _totalValue = value;
                EventAggregator.Instance.Publish<string>(TotalValue,
                    AlneNex.One.ReOrdering.Core.Utils.Messaging.Context.RefreshOrderingValue);
                OnPropertyChanged(() => TotalValue, nameof(TotalValue));
            }
        }

        public bool AutoIncrement
        {
            get => _autoIncrement;
            set
            {
                if (_autoIncrement == value) return;
                _autoIncrement = value;
                OnPropertyChanged(() => AutoIncrement, nameof(AutoIncrement));
            }
        }

        public ObservableCollection<Instance> Instances
        {
            get => _instances;
            set => _instances = value;
        }

        public Action OnClose
        {
            get => _onClose;
            set => _onClose = value;
        }

        public bool IsRulesChecked
        {
            get => _isRulesChecked;
            set => _isRulesChecked = value;
        }

        public Rule SelectedRule
        {
            get => _selectedRule;
            set => _selectedRule = value;
        }

        /// <summary>
        /// Recomputed from Value before every step, and its ZeroCount is the pad width that ForwardMethod
        /// applies.
        /// </summary>
        public LeadingZero _leadingZero
        {
            get => _leadingZeroValue;
            set => _leadingZeroValue = value;
        }

        /// <summary>
        /// Each read returns a new command wrapping the matching private method.
        /// </summary>
        public CommandBase BackwardCommand =>
            new CommandBase(BackwardMethod, null);

        public CommandBase ForwardCommand =>
            new CommandBase(ForwardMethod, null);

        public CommandBase FinishCommand =>
            new CommandBase(FinishMethod, null);

        /// <summary>
        /// Runs when the queued event raises Changed. The leading zero is refreshed before the
        /// AutoIncrement check, so it updates even when stepping is off. A null Multiplier counts
        /// as "0", but non-numeric text such as "" makes int.Parse throw.
        /// </summary>
        private void OrderManually_Changed(ApplyOrderManuallyEvent orderManuallyEvent)
        {
            _leadingZero = LeadingZero.FromString(Value);
            if (!AutoIncrement) return;
            // The chained assignment stores the stepped value on this view model and copies it
            // back onto the event.
            orderManuallyEvent.Value = Value = SequenceNumberFormatter.GetSequenceNumber(Value, int.Parse(Multiplier ?? "0"), _leadingZero);

            if (IsRulesChecked)
            {
                orderManuallyEvent.TotalValue = TotalValue = SelectedRule.BuildValueText(Value, null);
                return;
            }

            orderManuallyEvent.TotalValue = TotalValue = Prefix + Value + Suffix;
        }

        private void BackwardMethod()
        {
            _leadingZero = LeadingZero.FromString(Value);
            // The multiplier is negated to step backward, so Multiplier "2" passes -2. Unlike
            // ForwardMethod, Value is not padded before TotalValue is built.
            Value = SequenceNumberFormatter.GetSequenceNumber(Value, -int.Parse(Multiplier ?? "0"), _leadingZero);

            if (IsRulesChecked)
            {
                TotalValue = SelectedRule.BuildValueText(Value, null);
                return;
            }

            TotalValue = Prefix + Value + Suffix;
        }

        private void ForwardMethod()
        {
            _leadingZero = LeadingZero.FromString(Value);
            Value = SequenceNumberFormatter.GetSequenceNumber(Value, int.Parse(Multiplier ?? "0"), _leadingZero);

            if (IsRulesChecked)
            {
                // PadLeft only pads when Value is shorter than ZeroCount: with ZeroCount 3, "7" becomes "007"
                // and "1234" stays as it is.
                TotalValue = SelectedRule.BuildValueText(Value.PadLeft(_leadingZero.ZeroCount, '0'), null);
                return;
            }

            TotalValue = Prefix + Value.PadLeft(_leadingZero.ZeroCount, '0') + Suffix;
        }

        private void FinishMethod()
        {
            // A local copy means the null check and the call see the same delegate.
            var onClose = OnClose;
            if (onClose is null) return;
            onClose.Invoke();
        }

        [BindableMethod(nameof(WindowLoaded))]
        public void WindowLoaded()
        {
            // Each event works on the active document and highlights picks in the preference
            // preview color converted to a host color.
            var orderManuallyEvent = new ApplyOrderManuallyEvent(AppState.ActiveUIDocument.Document,
                (PreferencesManager.Instance.PreviewBrush ?? VisualizePreferences.CreateDefaultBrush()).Color.ToRevitColor());

            // Only instances selected at load time are passed, as a snapshot list.
            orderManuallyEvent.Instances = Instances.Where(x => x.IsSelected).ToList();
            orderManuallyEvent.TotalValue = TotalValue;
            orderManuallyEvent.Value = Value;
            orderManuallyEvent.Multiplier = Multiplier;
            orderManuallyEvent.Prefix = Prefix;
            orderManuallyEvent.Suffix = Suffix;
            orderManuallyEvent.IsRulesChecked = IsRulesChecked;
            orderManuallyEvent.SelectedRule = SelectedRule;

            // The handler is subscribed before queuing and raising, so Changed callbacks from
            // processing reach OrderManually_Changed.
            orderManuallyEvent.Changed += OrderManually_Changed;

            // Enqueue comes first because Raise asks the host to run the handler in its API
            // context, where it processes the queued event.
            RevitController.Instance.ExternalEventManager.AddRequest(orderManuallyEvent);
            RevitController.Instance.ExternalEvent.Raise();
        }
    }
}
