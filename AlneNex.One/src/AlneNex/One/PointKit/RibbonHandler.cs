/*
 * Builds the add-in's ribbon panel and keeps per-document point selections in static state while
 * Revit documents are opened, switched, edited and closed. AddPusuButtons runs once at startup. It
 * creates the stacked buttons, subscribes the document and view events and registers the point
 * cloud engine. The event handlers copy the shared SelectionState lists into
 * AllSavedSelections, an entry for each document title, and restore them from it. The availability
 * classes read that same state to decide when Undo, Redo and Reset are enabled.
 */
namespace AlneNex.One.PointKit;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
//
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.PointClouds;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
//
using AlneNex.One.PointKit.Core;
using AlneNex.One.PointKit.Core.Base;
using AlneNex.One.PointKit.Core.ExternalCommands;
using AlneNex.One.PointKit.DB;
using AlneNex.One.PointKit.Models;
using AlneNex.One.PointKit.Helpers;
using Support;


public class RibbonHandler
{

    /// <summary>
    /// Title of the document seen at the last view activation. It stays empty until the first
    /// activation, so that first activation only records the title and copies nothing.
    /// </summary>
    private string _previousDocName = string.Empty;



    public RibbonHandler()
    {

    }

    static string _pluginName = "PointKit";
    internal static string PluginName { get => _pluginName; set => _pluginName = value; }
    /// <summary>
    /// One entry for each document title (Item1), holding copies of its selection operations
    /// (Item2), saved selections (Item3) and undone selections (Item4). Lookups use FirstOrDefault or
    /// Find, so only the first entry with a given title is ever read.
    /// </summary>
    internal static List<Tuple<string, List<SelectionInfo>, List<SelectionInfo>, List<SelectionInfo>>> AllSavedSelections { get; set; } = [];
    internal static Window RevitMainWindow { get; set; }
    /// <summary>
    /// Titles of opened documents without duplicates. The availability checks only read its count,
    /// to fall back to the live lists when exactly one document is open.
    /// </summary>
    internal static List<string> AllOpenedDocuments { get; set; } = [];
    internal static List<string> ImportedDocuments { get; set; } = [];
    /// <summary>
    /// When true, closing a document that has no saved entry leaves the current selection alone.
    /// </summary>
    internal static bool IsAvoidClearSelection { get; set; } = false;
    /// <summary>
    /// Static so that the static ApplyThemeColors can reach it. It is null until AddPusuButtons
    /// assigns it.
    /// </summary>
    static RibbonPanel _pusuPanel;
    /// <summary>
    /// Meant to run once at startup. It builds a stacked Select/Export/Import column, then
    /// Undo/Reset and Redo/Show-Hide columns shown as large icon-only buttons, and hooks the events
    /// that keep AllSavedSelections in step.
    /// </summary>
    public void AddPusuButtons(UIControlledApplication application, string tabName, string panelName, string assemblyLocation, int themeIndex)
    {
        RibbonPanel panel = RibbonTabHelper.PanelLocation(application, tabName, panelName, true);
        // Must be assigned before ApplyThemeColors, which themes this static panel.
        _pusuPanel = panel;
        ApplyThemeColors(themeIndex);
        // Resolves the WPF Window that hosts Revit's main window handle, so other code can use it
        // as an owner.
        RevitMainWindow = Window.GetWindow(HwndSource.FromHwnd(application.MainWindowHandle).RootVisual);

        Start(application);

        SplitButtonData selectPointsData = new SplitButtonData("Select Points", Resources.selectPts);
        PushButtonData exportData = GetPushButtonData(panel, "Export", Resources.ExportCommand, typeof(ExportCommand), assemblyLocation);
        SplitButtonData importData = new SplitButtonData("Import \nDXF File", Resources.impoort1);
        exportData.ToolTip = Resources.ExportToolTip;
        exportData.Image = Resources.ExportImage.ToBitmapSource();
        exportData.LargeImage = Resources.ExportLargeImage.ToBitmapSource();
        exportData.AvailabilityClassName = typeof(AvailableIfOpenDoc).FullName;

        // The order of the stacked items fixes the indices below: item 0 and item 2 are the split
        // buttons and are cast as such.
        IList<RibbonItem> selectExportImportItems = panel.AddStackedItems(selectPointsData, exportData, importData);
        SetupSelectPointsButtons(assemblyLocation, (SplitButton)selectExportImportItems[0]);
        SetupImportButtons(assemblyLocation, (SplitButton)selectExportImportItems[2]);

        PushButtonData undoData = GetPushButtonData(panel, "Undo", Resources.Undofinal, typeof(UndoCommand), assemblyLocation);
        undoData.AvailabilityClassName = typeof(UndoAvailableIfOpenDoc).FullName;
        undoData.ToolTip = Resources.UndoToolTip;
        undoData.Image = Resources.UndoImage.ToBitmapSource();
        undoData.LargeImage = Resources.UndoLargeImage.ToBitmapSource();

        PushButtonData resetData = GetPushButtonData(panel, "Reset", Resources.Reset, typeof(ResetCommand), assemblyLocation);
        resetData.ToolTip = Resources.ResetToolTip;
        resetData.Image = Resources.ResetImage.ToBitmapSource();
        resetData.LargeImage = Resources.ResetLargeImage.ToBitmapSource();
        resetData.AvailabilityClassName = typeof(ResetAvailableIfOpenDoc).FullName;

        IList<RibbonItem> undoResetPusuButtons = panel.AddStackedItems(undoData, resetData);

        // The AdWindows items exist only after AddStackedItems, so they are looked up afterwards
        // to hide their text and make them large.
        var undoButton = GetButton(tabName, panelName, "Undo");
        undoButton.ShowText = false;
        undoButton.Size = Autodesk.Windows.RibbonItemSize.Large;
        var resetButton = GetButton(tabName, panelName, "Reset");
        resetButton.ShowText = false;
        resetButton.Size = Autodesk.Windows.RibbonItemSize.Large;

        PushButtonData redoData = GetPushButtonData(panel, "Redo", Resources.redofinal, typeof(RedoCommand), assemblyLocation);
        redoData.ToolTip = Resources.RedoToolTip;
        redoData.Image = Resources.RedoImage.ToBitmapSource();
        redoData.LargeImage = Resources.RedoLargeImage.ToBitmapSource();
        redoData.AvailabilityClassName = typeof(RedoAvailableIfOpenDoc).FullName;

        PushButtonData showHideData = GetPushButtonData(panel, "Show/Hide", Resources.visivility, typeof(HideCommand), assemblyLocation);
        showHideData.ToolTip = Resources.ShowHideToolTip;
        showHideData.Image = Resources.ShowHideImage.ToBitmapSource();
        showHideData.LargeImage = Resources.ShowHideLargeImage.ToBitmapSource();
        showHideData.AvailabilityClassName = typeof(ShowHideAvailableIfOpenDoc).FullName;

        IList<RibbonItem> RedoShowHidePusuButtons = panel.AddStackedItems(redoData, showHideData);

        var redoButton = GetButton(tabName, panelName, "Redo");
        redoButton.ShowText = false;
        redoButton.Size = Autodesk.Windows.RibbonItemSize.Large;
        var showHideButton = GetButton(tabName, panelName, "Show/Hide");
        showHideButton.ShowText = false;
        showHideButton.Size = Autodesk.Windows.RibbonItemSize.Large;


    }

    /// <summary>
    /// The session part of the start, run by AddPusuButtons and by the add-in's start, which
    /// builds the ribbon itself: it hooks the events that keep AllSavedSelections in step, starts
    /// every selection list empty and registers the point cloud engine.
    /// </summary>
    public void Start(UIControlledApplication application)
    {
        application.ControlledApplication.DocumentOpened += OnDocumentOpened;
        application.ControlledApplication.DocumentClosing += OnDocumentClosing;
        application.ControlledApplication.DocumentChanged += OnDocumentChanged;
        application.ViewActivated += OnViewActivated;

        // Resets all shared selection state so that every list starts empty for the session.
        RibbonHandler.AllSavedSelections = [];
        _previousDocName = string.Empty;
        SelectionState.AllSelectionsOperations = [];
        SelectionState.SavedSelections = [];
        SelectionState.RedoSelections = [];

        RibbonHandler.AllOpenedDocuments = [];

        try
        {
            // The engine identifier is compared case-insensitively against the registered engines.
            // Registering and caching happen only when it is absent, so a second call adds
            // nothing. Any failure is logged and does not stop startup.
            var existPointCloudEngine = PointCloudEngineRegistry.GetSupportedEngines().ToList().Any(x => x.Equals(DBConstants.EngineIdentifier, StringComparison.OrdinalIgnoreCase));
            IPointCloudEngine engine = new Core.Base.PointCloudEngine.BasicPointCloudEngine(Core.Base.PointCloudEngine.PointCloudEngineType.FileBased);
            if (!existPointCloudEngine)
            {
                PointCloudEngineRegistry.RegisterPointCloudEngine(DBConstants.EngineIdentifier, engine, true);
                PointCloudEngineCache.Register(DBConstants.EngineIdentifier);
            }
        }
        catch (Exception ex)
        {
            PluginContext.LoggerInstance.LogError(ex);
        }
    }
    /// <summary>
    /// Walks the AdWindows ribbon for the first tab and panel whose titles match, then finds the
    /// item by the id Revit builds from the tab, panel and item names. It returns null when no tab
    /// or panel matches.
    /// </summary>
    public static Autodesk.Windows.RibbonItem GetButton(string tabName, string panelName, string itemName)
    {
        foreach (Autodesk.Windows.RibbonTab tab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
        {
            if (tab.Title == tabName)
            {
                foreach (Autodesk.Windows.RibbonPanel panel in tab.Panels)
                {
                    if (panel.Source.Title == panelName)
                    {
                        return panel.FindItem($"CustomCtrl_%CustomCtrl_%{tabName}%{panelName}%{itemName}", true);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Creates button data bound to the command class by its full type name in the given assembly,
    /// with URL contextual help attached. The panel argument is not used.
    /// </summary>
    public static PushButtonData GetPushButtonData(RibbonPanel panel, string name, string title, Type targetClass, string path)
    {

        var pushbuttonData = new PushButtonData(name, title, path, targetClass.FullName);
        
        pushbuttonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, "https://docs.pointkit.example/docs/pointkit-user-guide"));
        return pushbuttonData;
    }

    /// <summary>
    /// The split button gets its own images first. With synchronisation turned off, its top face
    /// stays fixed instead of taking on the last child that was used.
    /// </summary>
    private static void SetupSelectPointsButtons(string assemblyLocation, SplitButton splitButton)
    {
        SetPushButton(splitButton, string.Empty, Resources.smallimsaveselection.ToBitmapSource(), Resources.redcolor1.ToBitmapSource());
        splitButton.IsSynchronizedWithCurrentItem = false;
        PushButton selectPoints = AddSplitPushButton(splitButton, "Select Points", Resources.selectPts, typeof(PreciseSelect), assemblyLocation);
        SetPushButton(selectPoints, Resources.SelectPointsToolTip, Resources.smallimsaveselection.ToBitmapSource(), Resources.redcolor1.ToBitmapSource());
        // Both selection commands are enabled only when the active view holds a point cloud that
        // can be hidden.
        selectPoints.AvailabilityClassName = typeof(AvailableIfOpenDoc).FullName;
        PushButton selectBetweenLevels = AddSplitPushButton(splitButton, "Select Between Levels", Resources.selectBtwnPts, typeof(SelectBetweenLevels), assemblyLocation);
        SetPushButton(selectBetweenLevels, Resources.SelectBetweenLevelsToolTip, Resources.SelectBetweenLevelsImage.ToBitmapSource(), Resources.SelectBetweenLevelsLargeImage.ToBitmapSource());
        selectBetweenLevels.AvailabilityClassName = typeof(AvailableIfOpenDoc).FullName;
    }

    /// <summary>
    /// Same layout as the selection split button. The DXF child gets no availability class here,
    /// while the ASCII import child uses the Show/Hide rule.
    /// </summary>
    private static void SetupImportButtons(string assemblyLocation, SplitButton splitButton)
    {
        SetPushButton(splitButton, string.Empty, Resources.ImportImage.ToBitmapSource(), Resources.ImportLargeImage.ToBitmapSource());
        splitButton.IsSynchronizedWithCurrentItem = false;
        SetPushButton(AddSplitPushButton(splitButton, "Import DXF File", Resources.impoort1, typeof(ImportCommand), assemblyLocation), string.Empty, Resources.ImportImage.ToBitmapSource(), Resources.ImportLargeImage.ToBitmapSource());
        PushButton importPts = AddSplitPushButton(splitButton, "Import ASCII point cloud file", Resources.ImportPts, typeof(ImportPointCloudCommand), assemblyLocation);
        SetPushButton(importPts, string.Empty, Resources.ImportImage.ToBitmapSource(), Resources.ImportLargeImage.ToBitmapSource());
        // Enabled in any non-family document, even one with no point cloud yet, since this command
        // is the one that brings points in.
        importPts.AvailabilityClassName = typeof(ShowHideAvailableIfOpenDoc).FullName;
    }

    /// <summary>
    /// Adds a child push button to the split or pulldown button, bound to the command class by its
    /// full name. It returns the created button so the caller can style it.
    /// </summary>
    private static PushButton AddSplitPushButton(PulldownButton pdb, string name, string title, Type targetClass, string path)
    {
        var pbd = new PushButtonData(name, title, path, targetClass.FullName);
   

        return pdb.AddPushButton(pbd);
    }

    /// <summary>
    /// Applies the tooltip, both images and the shared help link in one call.
    /// </summary>
    static void SetPushButton(RibbonButton pb, string toolTip, ImageSource image, ImageSource largeImage)
    {
        pb.ToolTip = toolTip;
        pb.Image = image;
        pb.LargeImage = largeImage;
        var contextualHelp = new ContextualHelp(ContextualHelpType.Url, "https://docs.pointkit.example/docs/pointkit-user-guide");
        pb.SetContextualHelp(contextualHelp);
    }

    /// <summary>
    /// Swaps the shared selection lists when the active view moves to another document. For
    /// example, switching from A to B stores the live lists into A's entry, or creates one if A has
    /// both selection operations and saved selections, and clears the selection. It then loads copies of B's entry
    /// into the live lists.
    /// </summary>
    void OnViewActivated(object sender, ViewActivatedEventArgs e)
    {
        var currentDocName = e.Document.Title;

        if (_previousDocName != string.Empty)
        {
            if (currentDocName != _previousDocName)
            {
                // Both lookups happen before any entry is added below, so an entry created in this
                // call for the previous title is not seen here.
                var currentDocSelections = RibbonHandler.AllSavedSelections.FirstOrDefault(d => d.Item1 == currentDocName);
                var previousDocSelections = RibbonHandler.AllSavedSelections.FirstOrDefault(d => d.Item1 == _previousDocName);
                // Updates the existing entry in place with Clear and AddRange, so the tuple itself
                // (which is immutable) is kept.
                if (previousDocSelections != null)
                {
                    previousDocSelections.Item2.Clear();
                    previousDocSelections.Item2.AddRange(SelectionState.AllSelectionsOperations);
                    previousDocSelections.Item3.Clear();
                    previousDocSelections.Item3.AddRange(SelectionState.SavedSelections);
                    previousDocSelections.Item4.Clear();
                    previousDocSelections.Item4.AddRange(SelectionState.RedoSelections);
                    SelectionState.ClearSelection();
                }
                else
                {
                    // A new entry is created only when both the operations list and the saved list
                    // are non-empty. A document with operations but no saved selections gets no
                    // entry.
                    if (SelectionState.AllSelectionsOperations.Count > 0)
                    {
                        if (SelectionState.SavedSelections.Count > 0)
                        {
                            RibbonHandler.AllSavedSelections.Add(new Tuple<string, List<SelectionInfo>, List<SelectionInfo>, List<SelectionInfo>>(_previousDocName, new List<SelectionInfo>(SelectionState.AllSelectionsOperations), new List<SelectionInfo>(SelectionState.SavedSelections), new List<SelectionInfo>(SelectionState.RedoSelections)));
                        }
                    }
                    SelectionState.ClearSelection();
                }

                // The restored lists are new copies, so later edits to the live lists do not
                // change the stored entry until it is saved again.
                if (currentDocSelections != null)
                {
                    SelectionState.AllSelectionsOperations = new List<SelectionInfo>(currentDocSelections.Item2);
                    SelectionState.SavedSelections = new List<SelectionInfo>(currentDocSelections.Item3);
                    SelectionState.RedoSelections = new List<SelectionInfo>(currentDocSelections.Item4);
                }
                else
                {
                    // With no entry for the new document, the current live lists are stored under
                    // the new title under the same two-list condition, and the selection is
                    // cleared.
                    if (SelectionState.AllSelectionsOperations.Count > 0)
                    {
                        if (SelectionState.SavedSelections.Count > 0)
                        {
                            RibbonHandler.AllSavedSelections.Add(new Tuple<string, List<SelectionInfo>, List<SelectionInfo>, List<SelectionInfo>>(currentDocName, new List<SelectionInfo>(SelectionState.AllSelectionsOperations), new List<SelectionInfo>(SelectionState.SavedSelections), new List<SelectionInfo>(SelectionState.RedoSelections)));
                        }
                    }
                    SelectionState.ClearSelection();
                }
            }

            // Views activated within the same document only update the title. No lists are copied.
            _previousDocName = currentDocName;
            return;
        }

        _previousDocName = currentDocName;
    }



    /// <summary>
    /// Records each title once. A document reopened under the same title is not added again.
    /// </summary>
    public void OnDocumentOpened(object sender, DocumentOpenedEventArgs args)
    {
        if (args.Document != null)
        {
            if (RibbonHandler.AllOpenedDocuments.FirstOrDefault(d => d == args.Document.Title) == null)
                if (args.Document != null)
                    RibbonHandler.AllOpenedDocuments.Add(args.Document.Title);
        }
    }

    /// <summary>
    /// Drops the closing document's title and its saved entry. The selection is cleared only if the
    /// closing document is the active one.
    /// </summary>
    public void OnDocumentClosing(object sender, DocumentClosingEventArgs args)
    {
        if (args.Document == null) { return; }
        //Remove the AllOpenedDocuments that closed
        if (RibbonHandler.AllOpenedDocuments.FirstOrDefault(d => d == args.Document.Title) != null)
        {
            var removedDoc = RibbonHandler.AllOpenedDocuments.Remove(args.Document.Title);
        }
        var savedSelection = RibbonHandler.AllSavedSelections.FirstOrDefault(d => d.Item1 == args.Document.Title);
        if (savedSelection != null)
        {
            bool removedFromSavedList = RibbonHandler.AllSavedSelections.Remove(savedSelection);
            // The active document is read from the application that CommandData keeps. A null
            // application or no active document skips the clearing.
            var app = PluginContext.UiApp;
            if (app?.ActiveUIDocument != null)
                if (app.ActiveUIDocument.Document.Title == args.Document.Title)
                {
                    SelectionState.ClearSelection();
                    return;
                }
        }
        else if (!IsAvoidClearSelection)
        {
            // Documents without a saved entry have their selection cleared only when
            // IsAvoidClearSelection is false.
            var app = PluginContext.UiApp;
            if (app?.ActiveUIDocument != null)
                if (app.ActiveUIDocument.Document.Title == args.Document.Title)
                {
                    SelectionState.ClearSelection();
                }
        }

    }



    /// <summary>
    /// Runs after every change to a document. It mirrors the live selection lists into that
    /// document's entry, so the availability checks always see the latest counts.
    /// </summary>
    public void OnDocumentChanged(object sender, DocumentChangedEventArgs args)
    {
        if (args.GetDocument() == null) { return; }

        // Checks the physical key state when the change arrives. Holding Delete while elements
        // change clears the previous snapped points and their UI.
        if (Keyboard.IsKeyDown(Key.Delete))
        {
            SelectionState.ClearPrevSnappedAndUI();
        }

        // Unlike view switching, any change creates an entry, even when all three lists are empty.
        var savedSelection = RibbonHandler.AllSavedSelections.FirstOrDefault(d => d.Item1 == args.GetDocument().Title);
        if (savedSelection != null)
        {
            savedSelection.Item2.Clear();
            savedSelection.Item2.AddRange(SelectionState.AllSelectionsOperations);
            savedSelection.Item3.Clear();
            savedSelection.Item3.AddRange(SelectionState.SavedSelections);
            savedSelection.Item4.Clear();
            savedSelection.Item4.AddRange(SelectionState.RedoSelections);
        }
        else
        {
            RibbonHandler.AllSavedSelections.Add(new Tuple<string, List<SelectionInfo>, List<SelectionInfo>, List<SelectionInfo>>(args.GetDocument().Title, new List<SelectionInfo>(SelectionState.AllSelectionsOperations), new List<SelectionInfo>(SelectionState.SavedSelections), new List<SelectionInfo>(SelectionState.RedoSelections)));

        }

        // The && is evaluated before the ||. So Ctrl and Z held together, or any rolled-back
        // transaction, clears the selection. Z alone with no Ctrl does not.
        if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && Keyboard.IsKeyDown(Key.Z) || args.Operation == UndoOperation.TransactionRolledBack)
        {
            SelectionState.ClearSelection();
        }

    }

    /// <summary>
    /// Deletes the .rfa and then the .pts files from a Temp folder under the user's Documents
    /// folder, if that folder exists. The first failed delete stops the rest, and the exception is
    /// logged.
    /// </summary>
    internal static void CleanTempDirectory()
    {
        try
        {
            var userProfile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            if (userProfile != null)
            {
                var path = Path.Combine(userProfile, "AlneNex", "PointKit", "Temp");

                if (Directory.Exists(path))
                {
                    string[] files;

                    files = Directory.GetFiles(path, "*.rfa");
                    if (files != null)
                        if (files.Length != 0)
                        {
                            foreach (string file in files)
                            {
                                File.Delete(file);
                            }
                        }

                    files = Directory.GetFiles(path, "*.pts");
                    if (files != null)
                        if (files.Length != 0)
                        {
                            foreach (string file in files)
                            {
                                File.Delete(file);
                            }
                        }
                }
            }

        }
        catch (Exception ex)
        {
            PluginContext.LoggerInstance.LogError(ex);
        }
    }

    /// <summary>
    /// Passes the stored panel and the index to ThemeSwitcher along with two fixed colour strings.
    /// </summary>
    internal static void ApplyThemeColors(int themeIndex)
    {
        ThemeSwitcher.ChangeTheme(_pusuPanel, themeIndex, "#FFEBEA", "#e09694");
    }



    /// <summary>
    /// Removes the engine registered at startup under the same identifier. Failures are logged, not
    /// thrown.
    /// </summary>
    internal static void UnregisterPointCloudEngine()
    {
        try
        {
            PointCloudEngineRegistry.UnregisterPointCloudEngine(DBConstants.EngineIdentifier);
        }
        catch (Exception ex)
        {
            PluginContext.LoggerInstance.LogError(ex);
        }
    }

    /// <summary>
    /// Returns true only when the active view of a non-family document has at least one point cloud
    /// instance that can be hidden in that view. With no active document, the list stays empty and
    /// the result is false without touching the view.
    /// </summary>
    internal static bool HasOpenDocument(UIApplication application)
    {

        List<Element> pointClouds = [];
        if (application.ActiveUIDocument?.Document != null)
        {
            if (!application.ActiveUIDocument.Document.IsFamilyDocument)
            {
                pointClouds = new FilteredElementCollector(application.ActiveUIDocument.Document, application.ActiveUIDocument.Document.ActiveView.Id).OfClass(typeof(PointCloudInstance)).ToList();
            }
        }

        return pointClouds.Where(p => p.CanBeHidden(application.ActiveUIDocument.Document.ActiveView)).ToList().Count > 0;

    }

    /// <summary>
    /// Enables a command whenever HasOpenDocument is true.
    /// </summary>
    [Serializable]
    public class AvailableIfOpenDoc : IExternalCommandAvailability
    {

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {

            return RibbonHandler.HasOpenDocument(applicationData);

        }

    }

    /// <summary>
    /// Beyond the point cloud check, it requires saved selections (Item3). These come from the
    /// document's entry, or from the live list when no entry exists and exactly one document is
    /// open. With two or more documents and no entry, the result is false.
    /// </summary>
    [Serializable]
    public class UndoAvailableIfOpenDoc : IExternalCommandAvailability
    {

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (RibbonHandler.HasOpenDocument(applicationData))
            {
                var savedSelection = RibbonHandler.AllSavedSelections.Find(d => d.Item1 == applicationData.ActiveUIDocument.Document.Title);
                if (savedSelection != null)
                    return savedSelection.Item3.Count > 0;
                else if (RibbonHandler.AllOpenedDocuments.Count == 1)
                    return SelectionState.SavedSelections.Count != 0;
            }
            return false;

        }

    }
    /// <summary>
    /// Same pattern as Undo but counts the undone selections (Item4, or the live redo
    /// list).
    /// </summary>
    [Serializable]
    public class RedoAvailableIfOpenDoc : IExternalCommandAvailability
    {

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (RibbonHandler.HasOpenDocument(applicationData))
            {
                var savedSelection = RibbonHandler.AllSavedSelections.Find(d => d.Item1 == applicationData.ActiveUIDocument.Document.Title);
                if (savedSelection != null)
                    return savedSelection.Item4.Count > 0;
                else if (RibbonHandler.AllOpenedDocuments.Count == 1)
                    return SelectionState.RedoSelections.Count != 0;
            }
            return false;

        }

    }

    /// <summary>
    /// Needs only an active document that is not a family. It does not look for point clouds.
    /// </summary>
    [Serializable]
    public class ShowHideAvailableIfOpenDoc : IExternalCommandAvailability
    {

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (applicationData.ActiveUIDocument?.Document != null)
                if (!applicationData.ActiveUIDocument.Document.IsFamilyDocument)
                {
                    return true;
                }
            return false;

        }

    }

    /// <summary>
    /// Same pattern as Undo but counts the selection operations (Item2, or the live operations list).
    /// </summary>
    [Serializable]
    public class ResetAvailableIfOpenDoc : IExternalCommandAvailability
    {

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (RibbonHandler.HasOpenDocument(applicationData))
            {
                var savedSelection = RibbonHandler.AllSavedSelections.Find(d => d.Item1 == applicationData.ActiveUIDocument.Document.Title);
                if (savedSelection != null)
                    return savedSelection.Item2.Count > 0;
                else if (RibbonHandler.AllOpenedDocuments.Count == 1)
                    return SelectionState.AllSelectionsOperations.Count != 0;
            }
            return false;

        }

    }
}
