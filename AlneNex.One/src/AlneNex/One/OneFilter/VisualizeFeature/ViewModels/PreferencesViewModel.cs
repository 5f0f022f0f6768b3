/*
 * Loads the stored visualization preferences into bindable state, lets the user change the
 * lightness range, edge coloring and the list of color ramps, and publishes a new preferences
 * object when Apply runs. Ramps made or changed in NewColorRampWindow come back through the event
 * aggregator: NewRampCreated adds to the shown list and RampEdited updates the ramp picked in
 * Edit. Both subscriptions are removed when the window closes. Edit must run before any RampEdited
 * message arrives, because that handler writes into the ramp Edit stored.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.VisualizeFeature.UI.Windows;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Utilities;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using static AlneNex.One.OneFilter.CommonLibrary.Messaging.Context;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public class PreferencesViewModel : ViewModelBase
    {
        #region Fields

        private double _minLightness;
        private double _maxLightness;
        private ObservableCollection<ColorRamp> _colorRamps;
        private ColorRamp _newRamp;
        private ColorRamp _selectedRamp;
        private string _viewString;
        private ColorRamp _editingColorRamp;
        private bool _visualizeEdgesChecked;
        private ColorRamp _selectedEdgeColorRamp;

        #endregion Fields

        /// <summary>
        /// The preferences window this view model serves.
        /// </summary>
        public Window Window { get; }

        #region Constructors

        /// <summary>
        /// Each setting is read through its own GetPreferences call, and the ramp list is copied
        /// into a new observable collection, so adding or removing ramps here does not change the
        /// stored list until Apply runs.
        /// </summary>
        public PreferencesViewModel(Window wnd)
        {
            EventAggregator.Instance.Subscribe<ColorRamp>(this, OnColorRampAdd, NewRampCreated);
            EventAggregator.Instance.Subscribe<ColorRamp>(this, OnColorRampEdited, RampEdited);
            this.MinLightness = VisualizeHelpers.GetPreferences().MinLightness;
            this.MaxLightness = VisualizeHelpers.GetPreferences().MaxLightness;
            this.VisualizeEdgesChecked = VisualizeHelpers.GetPreferences().VisualizeEdges;
            this.ColorRamps = new ObservableCollection<ColorRamp>(VisualizeHelpers.GetPreferences().ColorRamps);
            this.Window = wnd;
            // The closing handler unsubscribes both messages, so ramps published after this window
            // is gone are not delivered to it.
            this.Window.Closing += OnViewClosing;
            // A missing edge ramp falls back to a new ColorRamp, and a ramp without a solid color
            // gets purple, so the edge ramp always has a solid brush after construction.
            this.SelectedEdgeColorRamp = VisualizeHelpers.GetPreferences().SelectedEdgeColorRamp ?? new ColorRamp();
            var edgeColorRamp = this.SelectedEdgeColorRamp;
            if (edgeColorRamp.Brush == null)
            {
                var edgeSolid = edgeColorRamp;
                SolidColorBrush brush = new SolidColorBrush(Colors.Purple);
                edgeSolid.Brush = brush;
            }
        }

        private void OnViewClosing(object sender, CancelEventArgs e)
        {
            EventAggregator.Instance.Unsubscribe<ColorRamp>(this, NewRampCreated);
            EventAggregator.Instance.Unsubscribe<ColorRamp>(this, RampEdited);
        }

        #endregion Constructors

        #region Commands

        /// <summary>
        /// Each read of this property builds a new RelayCommand.
        /// </summary>
        public CommandBase ApplyCommand
        {
            get
            {
                return new RelayCommand(ApplyCommandExecuted);
            }
        }

        #endregion Commands

        #region Properties

        public ObservableCollection<ColorRamp> ColorRamps
        {
            get { return _colorRamps; }
            set
            {
                _colorRamps = value;
                this.OnPropertyChanged(() => this.ColorRamps);
            }
        }

        public ColorRamp SelectedRamp
        {
            get { return _selectedRamp; }
            set
            {
                _selectedRamp = value;
                this.OnPropertyChanged(() => this.SelectedRamp);
            }
        }

        public double MinLightness
        {
            get { return _minLightness; }
            set
            {
                _minLightness = value;
                // Both bounds use N2 formatting, so a minimum of 0.3 and a maximum of 0.8 give
                // "0.30 : 0.80" in a culture that uses a period as the decimal separator.
                this.ViewString = $"{this.MinLightness:N2} : {this.MaxLightness:N2}";
                this.OnPropertyChanged(() => this.MinLightness);
            }
        }

        public double MaxLightness
        {
            get { return _maxLightness; }
            set
            {
                _maxLightness = value;
                this.ViewString = $"{this.MinLightness:N2} : {this.MaxLightness:N2}";
                this.OnPropertyChanged(() => this.MaxLightness);
            }
        }

        public string ViewString
        {
            get { return _viewString; }
            set
            {
                _viewString = value;
                this.OnPropertyChanged(() => this.ViewString);
            }
        }

        public ColorRamp NewRamp
        {
            get { return _newRamp; }
            set
            {
                _newRamp = value;
                this.OnPropertyChanged(() => this.NewRamp);
            }
        }

        public bool VisualizeEdgesChecked
        {
            get { return _visualizeEdgesChecked; }
            set
            {
                _visualizeEdgesChecked = value;
                this.OnPropertyChanged(() => this.VisualizeEdgesChecked);
            }
        }

        public ColorRamp SelectedEdgeColorRamp
        {
            get { return _selectedEdgeColorRamp; }
            set
            {
                _selectedEdgeColorRamp = value;
            }
        }


        #endregion Properties

        #region Bindable Methods

        /// <summary>
        /// Sets the bounds one after the other, so ViewString is rebuilt twice and ends as the 0.3
        /// to 0.8 range.
        /// </summary>
        [BindableMethod("ResetLightness")]
        public void ResetLightness()
        {
            this.MinLightness = 0.3;
            this.MaxLightness = 0.8;
        }

        /// <summary>
        /// A ramp made in the dialog reaches this list only through the NewRampCreated message
        /// handled by OnColorRampAdd.
        /// </summary>
        [BindableMethod("Add")]
        public void Add()
        {
            var wnd = new NewColorRampWindow(RampPlguinContext.OF, NewRampMode.New);

            wnd.Owner = this.Window;
            var isNewRampCreated = wnd.ShowDialog();
        }

        [BindableMethod("Delete")]
        public void Delete(ColorRamp colorRamp)
        {
            // A null ramp returns before the confirmation dialog is shown.
            if (colorRamp == null)
                return;
            // A null dialog result counts as no, so only an explicit yes removes the ramp.
            var dialogOk = ShowMessage.Show(LangDictCommon.SureToDeleteColorRamp, this.Window, MessageBoxButtons.YesNo);
            if (dialogOk)
            {
                // Remove returns false and changes nothing when the ramp is not in the list.
                bool removed = this.ColorRamps.Remove(colorRamp);
            }
        }

        [BindableMethod("Edit")]
        public void Edit(ColorRamp colorRamp)
        {
            // OnColorRampEdited writes into this ramp, so it has to be set before the editor can
            // publish RampEdited.
            _editingColorRamp = colorRamp;
            var wnd = new NewColorRampWindow(RampPlguinContext.OF, NewRampMode.Edit, colorRamp);
            wnd.Owner = this.Window;
            // The editor opens with Show rather than ShowDialog, so this method returns at once.
            // This window is disabled and its owner minimized while the editor is open.
            this.Window.IsEnabled = false;
            this.Window.Owner.WindowState = WindowState.Minimized;
            wnd.Show();
        }
        #endregion Bindable Methods

        #region Implementation

        private void ApplyCommandExecuted()
        {
            // Builds a new preferences object from the current values. ToList copies the ramp
            // collection into a new list, but the ramp objects themselves are shared with it.
            var preferences = new VisualizePreferences();
            preferences.ColorRamps = this.ColorRamps.ToList();
            preferences.MinLightness = this.MinLightness;
            preferences.MaxLightness = this.MaxLightness;
            preferences.VisualizeEdges = this.VisualizeEdgesChecked;
            preferences.SelectedEdgeColorRamp = this.SelectedEdgeColorRamp;
            var toSave = VisualizeHelpers.GetPreferences();
            // The same ramp values are also written onto the object that GetPreferences returns.
            toSave.ColorRamps = ColorRamps.ToList();
            EventAggregator.Instance.Publish(preferences, GlobalPreferencesChanged);
            // Closing the window fires OnViewClosing, which removes the message subscriptions.
            this.Window.Close();
        }

        private void OnColorRampAdd(ColorRamp colorRamp)
        {
            this.ColorRamps.Add(colorRamp);
        }

        private void OnColorRampEdited(ColorRamp colorRamp)
        {
            // Copies the edited colors into the existing instance instead of replacing it, so the
            // ramp keeps its place and identity in ColorRamps.
            _editingColorRamp.Brush = colorRamp.Brush;
        }
        #endregion Implementation
    }
}
