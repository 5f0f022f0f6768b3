/*
 * Keeps one process-wide set of colour visualisation preferences in an XML file in the add-in's
 * preferences directory. LoadPreferences must run first: it creates the directory, fixes the file
 * name and reads the file. If nothing usable is found, it falls back to three built-in gradients
 * and saves them at once. Reading also turns the edge colour ramp into a single solid brush.
 * SavePereferences and LoadSavedPreferences build their path from the directory and name that
 * LoadPreferences set.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using AlneNex.One.Commons;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using Support;

namespace AlneNex.One.OneFilter.VisualizeFeature.Utilities
{
    public class PreferencesManager
    {
        private readonly XmlContractSerializer<VisualizePreferences> _storageRepository;
        private static PreferencesManager? _instance;
        /// <summary>
        /// Static, so the last loaded or saved preferences are shared by every caller through
        /// Preferences; it stays unset until LoadPreferences or SavePereferences assigns it.
        /// </summary>
        private static VisualizePreferences _preferences;
        /// <summary>
        /// These four values are copied in by LoadPreferences, from the saved preferences or from
        /// the defaults it builds.
        /// </summary>
        private double _minLightness;
        private double _maxLightness;
        private bool _visualizeEdges;
        private ColorRamp _selectedEdgeColorRamp;
        private string _preferencesDirectory;
        private string _preferencesFileName;

        private PreferencesManager()
        {
            _storageRepository = new XmlContractSerializer<VisualizePreferences>();
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static PreferencesManager Instance => _instance ??= new PreferencesManager();

        public double MinLightness
        {
            get => _minLightness;
            set => _minLightness = value;
        }

        public double MaxLightness
        {
            get => _maxLightness;
            set => _maxLightness = value;
        }

        public bool VisualizeEdges
        {
            get => _visualizeEdges;
            set => _visualizeEdges = value;
        }

        public ColorRamp SelectedEdgeColorRamp
        {
            get => _selectedEdgeColorRamp;
            set => _selectedEdgeColorRamp = value;
        }

        /// <summary>
        /// Directory of Color Preferences File
        /// </summary>
        public string PreferencesDirectory
        {
            get => _preferencesDirectory;
            private set => _preferencesDirectory = value;
        }

        /// <summary>
        /// Color Preferences FileName
        /// </summary>
        public string PreferencesFileName
        {
            get => _preferencesFileName;
            private set => _preferencesFileName = value;
        }

        public VisualizePreferences Preferences => _preferences;

        public VisualizePreferences LoadPreferences()
        {
            CreateColorPreferencesDirectory();
            PreferencesFileName = "Visualize Preferences";
            var savedPreferences = LoadSavedPreferences();

            // Absent preferences, or saved ones with an empty ColorRamps list, are replaced by the
            // defaults below.
            if (savedPreferences==null || !savedPreferences.ColorRamps.Any())
            {
                var colorRamps = new List<ColorRamp>();
                colorRamps.Add(new ColorRamp("Gradient 1", 
                    new[]
                    {
                        Color.FromRgb(241, 199, 120),
                        Color.FromRgb(159, 221, 58),
                        Color.FromRgb(11, 191, 221)
                    }));

                colorRamps.Add(new ColorRamp("Gradient 2",
                    new[]
                    {
                        Color.FromRgb(255, 0, 0),
                        Color.FromRgb(0, 255, 0)
                    }));

                colorRamps.Add(new ColorRamp("Gradient 3",
                    new[]
                    {
                        Color.FromRgb(255, 241, 191),
                        Color.FromRgb(236, 69, 141)
                    }));

                _preferences = new VisualizePreferences
                {
                    ColorRamps = colorRamps,
                    MinLightness = 0.3,
                    MaxLightness = 0.8,
                    VisualizeEdges = false,
                    SelectedEdgeColorRamp = new ColorRamp(null, new SolidColorBrush(Colors.Black))
                };
                // Writes the defaults straight away, so the next load finds ramps in the file and
                // takes the else branch.
                SavePereferences(_preferences);
            }

            else
            {
                _preferences = savedPreferences;
            }
            MinLightness = _preferences.MinLightness;
            MaxLightness = _preferences.MaxLightness;
            VisualizeEdges = _preferences.VisualizeEdges;
            SelectedEdgeColorRamp = _preferences.SelectedEdgeColorRamp;

            return _preferences;
        }

        /// <summary>
        /// Replaces the shared preferences, then writes them to PreferencesDirectory combined with
        /// PreferencesFileName. Both are set by LoadPreferences; when the directory is unset,
        /// nothing is written.
        /// </summary>
        public void SavePereferences(VisualizePreferences preferences)
        {
            _preferences = preferences;
            if (PreferencesDirectory == null)
                return;
            string preferencesFileFullAddress = Path.Combine(PreferencesDirectory, PreferencesFileName);
            var result = _storageRepository.SerializeToFile(preferencesFileFullAddress, preferences);
        }

        /// <summary>
        /// Returns null when the directory is unset or the file is absent. Otherwise it returns what
        /// Read produced, after making the edge colour ramp hold a single solid brush.
        /// </summary>
        public VisualizePreferences? LoadSavedPreferences()
        {
            if (PreferencesDirectory == null)
                return null;
            string preferencesFileFullAddress = Path.Combine(PreferencesDirectory, PreferencesFileName);
                
            if (File.Exists(preferencesFileFullAddress))
            {
                var result = _storageRepository.DeserializeFromFile(preferencesFileFullAddress, out VisualizePreferences preferences);

                // Only a LinearGradientBrush is collapsed, to a solid brush of its first stop's
                // colour, so a black-to-red ramp becomes solid black.
                var gradientBrush = preferences?.SelectedEdgeColorRamp?.Brush as LinearGradientBrush;
                if (gradientBrush != null)
                {
                    var selectedEdgeColor = gradientBrush.GradientStops[0].Color;
                    preferences!.SelectedEdgeColorRamp.Brush = new SolidColorBrush(selectedEdgeColor);
                }

                var selectedEdgeColorRamp = preferences?.SelectedEdgeColorRamp;
                // An edge ramp with no brush at all gets AlneNex black, so an edge ramp that is
                // present always comes back with a brush.
                if (selectedEdgeColorRamp != null && selectedEdgeColorRamp.Brush == null)
                {
                    selectedEdgeColorRamp.Brush = new SolidColorBrush(Colors.Black);
                }

                return preferences;
            }

            // Reached only when the file does not exist; any exception from the delete is logged
            // and null is still returned.
            try
            {
                File.Delete(preferencesFileFullAddress);
            }
            catch (Exception ex)
            {
                ex.LogException(this);
            }
            return null;
        }


        /// <summary>
        /// Creates the directory if needed and stores its full path. On failure the error is logged
        /// and PreferencesDirectory keeps its previous value, which is null on first use.
        /// </summary>
        private void CreateColorPreferencesDirectory()
        {
            try
            {
                PreferencesDirectory = Directory.CreateDirectory(ConfigPaths.CurrentFolderHandler.AlneNexAppSubFoldersPath).FullName;
            }
            catch (Exception ex)
            {
                ex.LogException(this);
            }
        }
    }
}
