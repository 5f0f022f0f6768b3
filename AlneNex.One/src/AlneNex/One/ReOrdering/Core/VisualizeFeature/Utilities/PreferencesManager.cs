/*
 * Keeps one shared set of colour-by-value preferences and reads and writes it as an XML file in
 * the add-in's sub-folder. LoadPreferences is the entry point. It sets the folder and file name
 * and reads the saved file. When that gives nothing usable, it builds three template colour ramps,
 * saves them and keeps them as the current set. The current set lives in a static field, and
 * SavePereferences replaces it on every save. LoadSavedPreferences and SavePereferences depend on
 * the folder and name that LoadPreferences sets first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.Properties;
using Support;

namespace AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;

public class PreferencesManager
{
    private readonly XmlContractSerializer<VisualizePreferences> serializer;
    private static PreferencesManager instance;
    /// <summary>
    /// Static and shared through the one instance; it stays null until LoadPreferences or
    /// SavePereferences assigns it.
    /// </summary>
    private static VisualizePreferences Bpreferences;
    private double minLightness;
    private double maxLightness;
    private bool edges;
    private bool previewColor;
    private SolidColorBrush previewBrush;
    private string preferencesDirectory;
    private string preferencesFileName;

    private PreferencesManager()
    {
        serializer = new XmlContractSerializer<VisualizePreferences>();
    }

    /// <summary>
    /// Built on first access; every later read returns that same object.
    /// </summary>
    internal static PreferencesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PreferencesManager();
            }
            return instance;
        }
    }

    public double MinLightness { get => minLightness; set => minLightness = value; }
    public double MaxLightness { get => maxLightness; set => maxLightness = value; }
    public bool VisualizeEdges { get => edges; set => edges = value; }
    public bool PreviewColor { get => previewColor; set => previewColor = value; }
    public SolidColorBrush PreviewBrush { get => previewBrush; set => previewBrush = value; }
    /// <summary>
    /// Both path parts stay null until LoadPreferences runs, and until then Path.Combine throws
    /// ArgumentNullException in the load and save methods.
    /// </summary>
    public string PreferencesDirectory { get => preferencesDirectory; private set => preferencesDirectory = value; }
    public string PreferencesFileName { get => preferencesFileName; private set => preferencesFileName = value; }
    public VisualizePreferences Preferences => Bpreferences;
    public int MaterialColorsType { get; set; }
    public bool ApplyColorsToAllInstances { get; set; }

    public VisualizePreferences LoadPreferences()
    {
        _ = CreateFileIfEmpty();
        PreferencesFileName = "Visualize Preferences";
        var result = LoadSavedPreferences();
        // An empty ramp list counts as no preferences, so a file holding zero ramps is replaced by
        // the defaults and written back.
        if (result == null || !result.ColorRamps.Any())
        {
            // Three template ramps: the first blends three RGB stops and the other two blend two
            // each.
            var list = new List<ColorRamp>();
            list.Add(new ColorRamp($"{Lco.Instance.Templates} 1", new[] { Color.FromRgb(241, 199, 120), Color.FromRgb(159, 221, 58), Color.FromRgb(11, 191, 221) }));
            list.Add(new ColorRamp($"{Lco.Instance.Templates} 2", new[] { Color.FromRgb(255, 0, 0), Color.FromRgb(0, 255, 0) }));
            list.Add(new ColorRamp($"{Lco.Instance.Templates} 3", new[] { Color.FromRgb(255, 241, 191), Color.FromRgb(236, 69, 141) }));

            var defaultPreferences = new VisualizePreferences();
            defaultPreferences.ColorRamps = list;
            defaultPreferences.MinLightness = 0.3;
            defaultPreferences.MaxLightness = 0.8;
            defaultPreferences.VisualizeEdges = false;

            Bpreferences = defaultPreferences;
            // Gives the defaults an RGB 255, 69, 0 preview brush and turns the preview on before
            // the first save.
            Bpreferences.SetPreviewColor();
            SavePereferences(Bpreferences);
        }
        else
        {
            Bpreferences = result;
        }
        // Copies the loaded or default values into the fields behind the public lightness, edge
        // and preview properties.
        minLightness = Bpreferences.MinLightness;
        maxLightness = Bpreferences.MaxLightness;
        edges = Bpreferences.VisualizeEdges;
        previewBrush = Bpreferences.PreviewBrush;
        previewColor = Bpreferences.PreviewColor;
        return Bpreferences;
    }

    public void SavePereferences(VisualizePreferences preferences)
    {
        Bpreferences = preferences;
        string fileName = Path.Combine(PreferencesDirectory, PreferencesFileName);
        var result = serializer.SerializeToFile(fileName, preferences);
    }

    public VisualizePreferences LoadSavedPreferences()
    {
        string fileName = Path.Combine(PreferencesDirectory, PreferencesFileName);
        VisualizePreferences result = default;
        if (File.Exists(fileName))
        {
            var loaded = serializer.DeserializeFromFile(fileName, out result);
            return result;
        }
        // A missing file is logged as a FileNotFoundException and gives null, which
        // LoadPreferences handles by building the defaults.
        ReOrderingManager.Logger.Log(new FileNotFoundException(fileName));
        {
            return null;
        }
    }

    /// <summary>
    /// Only sets PreferencesDirectory from ConfigPaths and creates no file; it returns true when
    /// reading the folder path succeeds.
    /// </summary>
    private bool CreateFileIfEmpty()
    {
        try
        {
            PreferencesDirectory = ConfigPaths.CurrentFolderHandler.AlneNexAppSubFoldersPath;
        }
        catch (Exception)
        {
            PreferencesDirectory = ConfigPaths.CurrentFolderHandler.AlneNexAppSubFoldersPath;
            return false; //Failed
        }
        return true; //Success
    }
}
