/*
 * Keeps at most one section box window open, so a second request activates the visible window
 * instead of creating another. A new window has its owner set according to how it was opened. It
 * then gets a view model wired to a data service, a provider over the given elements and a
 * settings service. Its Closed handler clears the static reference, so the next call builds a
 * fresh window.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Container;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.SectionBox.Interfaces;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.SectionBox.Serialization;
using AlneNex.One.SectionBox.Services;
using AlneNex.One.SectionBox.UI.Windows;
using AlneNex.One.SectionBox.ViewModels;
using Support;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;

namespace AlneNex.One.SectionBox.Helpers;

public static class SectionBoxManager
{
    private static SectionBoxWindow? _instance;

    public static void ShowSectionBox(string pluginName, UIDocument uiDoc, SectionBoxPluginOpened sectionBoxPlugin, ICustomLogger logger, List<Element> elements, Window window)
    {
        if (_instance != null && _instance.IsVisible)
        {
            _instance.Activate();
            return;
        }

        // _instance must be assigned before SetWindow, which reads it to set the owner.
        _instance = new SectionBoxWindow(pluginName);
        SetWindow(sectionBoxPlugin, window, uiDoc);
        var viewModel = PrepareViewModel(pluginName, uiDoc, logger, elements);

        _instance.DataContext = viewModel;
        _instance.Closed += (sender, args) => _instance = null;
        _instance.Show();
    }

    private static void SetWindow(SectionBoxPluginOpened sectionBoxPlugin, Window window, UIDocument uiDoc)
    {
        // When opened from the plugin, the calling WPF window owns it; otherwise the optional
        // ActiveDocumentHandler receives the window and the host main window handle becomes the
        // owner through WindowInteropHelper.
        if (sectionBoxPlugin == SectionBoxPluginOpened.FromPlugin)
        {
            _instance.Owner = window;
        }
        else
        {
            UIApplication uiApplication = uiDoc.Application;
            var activeDocumentHandler = GeneralFunction.Container.GetService<ActiveDocumentHandler>(false);
            if (activeDocumentHandler != null)
            {
                activeDocumentHandler.SetWindow(uiApplication, _instance, uiDoc.Document);
            }
            WindowInteropHelper hwndHelper = new WindowInteropHelper(_instance);
            hwndHelper.Owner = uiApplication.MainWindowHandle;
        }
    }

    private static SectionBoxViewModel PrepareViewModel(string pluginName, UIDocument uiDoc, ICustomLogger logger, List<Element> elements)
    {
        var settingsService = new SettingsService(new XmlSerializationService(), logger);

        var context = new DocumentContext(uiDoc.Application);
        var dataService = new DataService(context);

        var sectionBoxProvider = new SectionBoxProvider(
            pluginName,
            elements, logger);
        return new SectionBoxViewModel(dataService, sectionBoxProvider, settingsService, logger);
    }
}
