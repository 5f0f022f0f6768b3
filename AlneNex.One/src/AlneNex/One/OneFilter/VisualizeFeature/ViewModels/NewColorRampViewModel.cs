/*
 * Creates or edits a named colour ramp in a dialog. The constructor records the mode and plug-in
 * context, and in edit mode it pre-fills the name and brush from the given ramp. AddCommand builds
 * a new ColorRamp from Name and DefinedBrush and publishes it through the shared event aggregator.
 * The channel is chosen by context and mode, and the window is closed afterwards.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.ReOrdering.Core.Utils.Messaging;
using System.Windows;
using System.Windows.Media;
using Context = AlneNex.One.ReOrdering.Core.Utils.Messaging.Context;
using EventAggregator = Support.EventAggregator;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public class NewColorRampViewModel : ViewModelBase
    {
        /// <summary>
        /// Selects the creation or edit channel, and whether the constructor pre-fills the fields.
        /// </summary>
        private readonly NewRampMode mode;
        /// <summary>
        /// RO picks the channels from the ReOrdering messaging context. Any other value picks the
        /// CommonLibrary ones.
        /// </summary>
        private readonly RampPlguinContext plguinContext;
        /// <summary>
        /// Publishing happens only when both Name and DefinedBrush are non-null. An empty name
        /// still passes, because only null is tested.
        /// </summary>
        public CommandBase AddCommand => new CommandBase(
                                () =>
                                {
                                    if(this.Name != null)
                                    {
                                        if (this.DefinedBrush != null)
                                        {
                                            // Even in edit mode a fresh ColorRamp is published,
                                            // because the ramp given to the constructor is not
                                            // kept or modified. Subscribers must match the edited
                                            // ramp themselves.
                                            ColorRamp newRamp = new ColorRamp(Name, DefinedBrush);

                                            // For example, context RO with mode Edit publishes on
                                            // the ReOrdering RampEdited channel. A non-RO context
                                            // with mode New publishes on the CommonLibrary
                                            // NewRampCreated channel.
                                            if (plguinContext == RampPlguinContext.RO)
                                            {
                                                if(mode == NewRampMode.New)
                                                {
                                                    EventAggregator.Instance.Publish(newRamp, Context.NewRampCreated);
                                                }
                                                else
                                                {
                                                    EventAggregator.Instance.Publish(newRamp, Context.RampEdited);
                                                }
                                            }
                                            else
                                            {
                                                if (mode == NewRampMode.New)
                                                {
                                                    EventAggregator.Instance.Publish(newRamp, CommonLibrary.Messaging.Context.NewRampCreated);
                                                }
                                                else
                                                {
                                                    EventAggregator.Instance.Publish(newRamp, CommonLibrary.Messaging.Context.RampEdited);
                                                }
                                            }
                                        }
                                    }
                                    // The dialog closes whether or not anything was published.
                                    Hide(this);
                                },

                                (parem) =>
                                {
                                    // Mirrors the guard in the execute action, so the button stays
                                    // disabled until both a name and a brush are set.
                                    if (this.Name != null)
                                    {
                                        if (this.DefinedBrush != null)
                                        {
                                            return true;
                                        }
                                    }

                                    return false;
                                });
        public Brush DefinedBrush
        {
            get
            {
                return definedBrush;
            }
            set
            {
                definedBrush = value;
                OnPropertyChanged(() => DefinedBrush);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged(() => Name);
            }
        }

        public string ButtonLabel
        {
            get
            {
                return buttonLabel;
            }
            set
            {
                buttonLabel = value;
                OnPropertyChanged(() => ButtonLabel);
            }
        }

        private Brush definedBrush;

        /// <summary>
        /// The dialog this view model drives, closed once the ramp is added: only its Closed handler
        /// gives its owner back (Edit opens it modeless over a disabled owner).
        /// </summary>
        private Window window;

        private void AssignWindow(Window wnd) => window = wnd;

        private static void Hide(NewColorRampViewModel viewModel) => viewModel.window?.Close();

        private string name;
        private string buttonLabel;

        public NewColorRampViewModel(Window wnd, NewRampMode mode, ColorRamp ramp, RampPlguinContext plguinContext)
        {
            this.mode = mode;
            this.plguinContext = plguinContext;
            AssignWindow(wnd);
            // Edit mode reads ramp, so ramp must be non-null. In New mode ramp is ignored, and
            // Name and DefinedBrush start null, which keeps Add disabled.
            if(mode == NewRampMode.Edit)
            {
                Name = ramp.Name;
                DefinedBrush = ramp.Brush;
                ButtonLabel = "ok";
            }
            else
            {
                ButtonLabel = "Add";
            }
        }
    }
}
