/*
 * A WPF view model for the visualisation preferences dialog. On construction it copies the
 * lightness range, edge and preview settings and the colour ramp list from PreferencesManager. The
 * user can add, edit and delete ramps through dialogs. Apply publishes a new VisualizePreferences
 * object and closes the window. New and edited ramps come back as EventAggregator messages rather
 * than dialog results: the constructor subscribes to them and the window's Closing event removes
 * the subscriptions. Edit must record the ramp before its dialog opens, because RampEdited writes
 * into that stored ramp.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.VisualizeFeature.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.Utils.Messaging;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;
using AlneNex.One.UIBehaviours.Extensions;
using Color = System.Windows.Media.Color;

namespace Support
{
    internal class PreferencesViewModel2 : ViewModelBase
    {
        #region Fields

        private double _minLightness;
        private double _maxLightness;
        private ObservableCollection<ColorRamp> _colorRamps;
        private ColorRamp _newRamp;
        private ColorRamp _selectedRamp;
        private string _viewString;
        /// <summary>
        /// Ramp passed to the last Edit call. RampEdited copies the dialog's result into it, so it
        /// has to be set before the edit dialog can publish.
        /// </summary>
        private ColorRamp _editedRamp;
        private bool _visualizeEdgesChecked;
        private SolidColorBrush _previewBrush;
        private bool _previewColor;
        #endregion

        /// <summary>
        /// The preferences dialog this view model closes.
        /// </summary>
        public Window Window { get; }

        public PreferencesViewModel2(Window wnd)
        {
            // Both subscriptions belong to this instance and are removed when the window closes.
            // Ramp dialogs therefore report back here only while this window is open.
            EventAggregator.Instance.Subscribe<ColorRamp>(this, NewRampCreated, Context.NewRampCreated);
            EventAggregator.Instance.Subscribe<ColorRamp>(this, RampEdited, Context.RampEdited);

            // MinLightness runs its setter before MaxLightness is loaded, so ViewString is briefly
            // built with a zero maximum. It is correct once the next line runs.
            MinLightness = PreferencesManager.Instance.MinLightness;
            MaxLightness = PreferencesManager.Instance.MaxLightness;
            VisualizeEdgesChecked = PreferencesManager.Instance.VisualizeEdges;
            PreviewColor = PreferencesManager.Instance.PreviewColor;
            PreviewBrush = PreferencesManager.Instance.PreviewBrush;
            // The collection copies the global list into its own storage. Adding or removing ramps
            // here leaves the global list alone until Apply writes it back.
            ColorRamps = new ObservableCollection<ColorRamp>(PreferencesManager.Instance.Preferences.ColorRamps);

            Window = wnd;
            Window.Closing += UnsubscribeFromMessages;
        }

        #region Commands

        /// <summary>
        /// A new command object is built on every read. It can execute only while HasErrors is
        /// false.
        /// </summary>
        public CommandBase ApplyCommand => new CommandBase(Apply, X => !HasErrors);

        #endregion

        #region ViewModelProperties

        /// <summary>
        /// True while the lightness range is not a range within 0 to 1.
        /// </summary>
        public bool HasErrors => MinLightness < 0 || MaxLightness > 1 || MinLightness > MaxLightness;


        public ObservableCollection<ColorRamp> ColorRamps
        {
            get => _colorRamps;
            set
            {
                _colorRamps = value;
                OnPropertyChanged(() => ColorRamps);
            }
        }

        public ColorRamp SelectedRamp
        {
            get => _selectedRamp;
            set
            {
                _selectedRamp = value;
                OnPropertyChanged(() => SelectedRamp);
            }
        }

        public double MinLightness
        {
            get => _minLightness;
            set
            {
                _minLightness = value;
                // Both lightness setters rebuild the label with two decimals in the current
                // culture. For example, 0.3 and 0.8 give "0.30 : 0.80" where the decimal separator
                // is a dot.
                ViewString = $"{MinLightness:N2} : {MaxLightness:N2}";
                OnPropertyChanged(() => MinLightness);
            }
        }

        public double MaxLightness
        {
            get => _maxLightness;
            set
            {
                _maxLightness = value;
                ViewString = $"{MinLightness:N2} : {MaxLightness:N2}";
                OnPropertyChanged(() => MaxLightness);
            }
        }

        public string ViewString
        {
            get => _viewString;
            set
            {
                _viewString = value;
                OnPropertyChanged(() => ViewString);
            }
        }

        public ColorRamp NewRamp
        {
            get => _newRamp;
            set
            {
                _newRamp = value;
                OnPropertyChanged(() => NewRamp);
            }
        }

        public bool VisualizeEdgesChecked
        {
            get => _visualizeEdgesChecked;
            set
            {
                _visualizeEdgesChecked = value;
                OnPropertyChanged(() => VisualizeEdgesChecked);
            }
        }

        public bool PreviewColor
        {
            get => _previewColor;
            set
            {
                _previewColor = value;
                OnPropertyChanged(() => PreviewColor);
            }
        }

        public SolidColorBrush PreviewBrush
        {
            get => _previewBrush;
            set
            {
                _previewBrush = value;
                OnPropertyChanged(() => PreviewBrush);
            }
        }

        #endregion

        #region CommandActions

        [BindableMethod(nameof(ResetLightness))]
        public void ResetLightness()
        {
            MinLightness = 0.3;
            MaxLightness = 0.8;
        }

        [BindableMethod(nameof(Add))]
        public void Add()
        {
            var newRampWindow = new NewColorRampWindow(RampPlguinContext.RO, NewRampMode.New);
            newRampWindow.Owner = Window;
            // The dialog result is not used. A created ramp reaches the list through the
            // NewRampCreated message, which NewRampCreated appends.
            var result = newRampWindow.ShowDialog();
        }

        [BindableMethod(nameof(Delete))]
        public void Delete(ColorRamp colorRamp)
        {
            if (colorRamp != null)
            {
                // The ramp is removed only on an explicit true from the confirmation; false or
                // null keeps it. A null ramp shows no prompt at all.
                var messageResult = ShowMessage.Show(LangDictRO.SureToDeleteColorRamp, Window, MessageBoxButtons.YesNo);

                if (messageResult == true)
                {
                    ColorRamps.Remove(colorRamp);
                }
            }
        }

        [BindableMethod(nameof(Edit))]
        public void Edit(ColorRamp colorRamp)
        {
            _editedRamp = colorRamp;
            var newRampWindow = new NewColorRampWindow(RampPlguinContext.RO, NewRampMode.Edit, colorRamp);
            newRampWindow.Owner = Window;
            var result = newRampWindow.ShowDialog();
        }

        [BindableMethod(nameof(OnPreviewColorStateChanged))]
        public void OnPreviewColorStateChanged()
        {
            // Turning preview off replaces the brush with the default one. Turning it on keeps
            // whatever brush is current.
            if (PreviewColor == false)
            {
                PreviewBrush = VisualizePreferences.CreateDefaultBrush();
            }
        }

        #endregion

        #region PublicMethods

        private void Apply()
        {
            // Builds a fresh preferences object from the dialog state. Only the ramp list is
            // written straight back to the global preferences. The lightness, edge and preview
            // values reach other code only through the GlobalPreferencesChanged message.
            var preferences = new VisualizePreferences();
            preferences.ColorRamps = ColorRamps.ToList();
            preferences.MinLightness = MinLightness;
            preferences.MaxLightness = MaxLightness;
            preferences.VisualizeEdges = VisualizeEdgesChecked;
            preferences.PreviewColor = PreviewColor;
            preferences.PreviewBrush = PreviewBrush;

            var globalPreferences = PreferencesManager.Instance.Preferences;
            globalPreferences.ColorRamps = ColorRamps.ToList();
            EventAggregator.Instance.Publish(preferences, Context.GlobalPreferencesChanged);
            Window.Close();
        }
        #endregion

        #region Private
        private void NewRampCreated(ColorRamp e)
        {
            ColorRamps.Add(e);
        }
        private void RampEdited(ColorRamp e)
        {
            // Only the name and colours are copied onto the stored ramp; every other member of
            // the incoming ramp is ignored.
            _editedRamp.Name = e.Name;
            _editedRamp.Brush = e.Brush;

        }
        private void UnsubscribeFromMessages(object sender, System.ComponentModel.CancelEventArgs e)
        {
            EventAggregator.Instance.Unsubscribe<ColorRamp>(this, Context.NewRampCreated);
            EventAggregator.Instance.Unsubscribe<ColorRamp>(this, Context.RampEdited);
        }
        #endregion
    }
}
