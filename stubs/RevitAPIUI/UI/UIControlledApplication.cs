// Revit API stand-in (host program): what Revit hands an external application at start-up; the ribbon it builds is recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        private UIApplication m_uiapplication;

        public UIControlledApplication(UIApplication application)
        {
            m_uiapplication = application;
            ControlledApplication = new ControlledApplication(application.Application);
        }

        public ControlledApplication ControlledApplication { get; }
        public IntPtr MainWindowHandle => m_uiapplication.MainWindowHandle;
        public AddInId ActiveAddInId => m_uiapplication.ActiveAddInId;
        public bool IsViewerModeActive => false;

        /// <summary>The ribbon tabs created, by name (built-in panels are on the "Add-Ins" tab).</summary>
        public List<string> RibbonTabs { get; } = new List<string>();
        /// <summary>The ribbon panels created, per tab name.</summary>
        public Dictionary<string, List<RibbonPanel>> RibbonPanels { get; } = new Dictionary<string, List<RibbonPanel>>();

        public void CreateRibbonTab(string tabName)
        {
            if (RibbonTabs.Contains(tabName)) throw new Exceptions.ArgumentException("A tab with this name already exists.");
            RibbonTabs.Add(tabName);
            RibbonPanels[tabName] = new List<RibbonPanel>();
            Autodesk.Windows.ComponentManager.Ribbon.Tabs.Add(new Autodesk.Windows.RibbonTab { Id = tabName, Name = tabName, Title = tabName, AutomationName = tabName });
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel(Tab.AddIns, panelName);
        public RibbonPanel CreateRibbonPanel(Tab tab, string panelName) => AddPanel("Add-Ins", panelName);
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!RibbonTabs.Contains(tabName)) throw new Exceptions.ArgumentException("No tab of this name exists.");
            return AddPanel(tabName, panelName);
        }

        private RibbonPanel AddPanel(string tabName, string panelName)
        {
            if (!RibbonPanels.TryGetValue(tabName, out var list)) RibbonPanels[tabName] = list = new List<RibbonPanel>();
            if (list.Any(p => p.Name == panelName)) throw new Exceptions.ArgumentException("A panel with this name already exists on the tab.");
            var panel = new RibbonPanel(panelName, tabName);
            list.Add(panel);
            var tab = Autodesk.Windows.ComponentManager.Ribbon.FindTab(tabName);
            if (tab == null) Autodesk.Windows.ComponentManager.Ribbon.Tabs.Add(tab = new Autodesk.Windows.RibbonTab { Id = tabName, Name = tabName, Title = tabName, AutomationName = tabName });
            tab.Panels.Add(panel.AdWindowsPanel);
            UIApplication.RegisterPanel(tabName, panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() => GetRibbonPanels(Tab.AddIns);
        public List<RibbonPanel> GetRibbonPanels(Tab tab) => RibbonPanels.TryGetValue("Add-Ins", out var list) ? list.ToList() : new List<RibbonPanel>();
        public List<RibbonPanel> GetRibbonPanels(string tabName) =>
            RibbonPanels.TryGetValue(tabName, out var list) ? list.ToList() : throw new Exceptions.ArgumentException("No tab of this name exists.");

        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider) => m_uiapplication.RegisterDockablePane(id, title, provider);
        public DockablePane GetDockablePane(DockablePaneId id) => m_uiapplication.GetDockablePane(id);
        public AddInCommandBinding CreateAddInCommandBinding(RevitCommandId revitCommandId) => m_uiapplication.CreateAddInCommandBinding(revitCommandId);

        public event EventHandler<IdlingEventArgs> Idling { add => m_uiapplication.Idling += value; remove => m_uiapplication.Idling -= value; }
        public event EventHandler<ViewActivatedEventArgs> ViewActivated { add => m_uiapplication.ViewActivated += value; remove => m_uiapplication.ViewActivated -= value; }
        public event EventHandler<ViewActivatingEventArgs> ViewActivating { add => m_uiapplication.ViewActivating += value; remove => m_uiapplication.ViewActivating -= value; }
        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing { add => m_uiapplication.DialogBoxShowing += value; remove => m_uiapplication.DialogBoxShowing -= value; }
        public event EventHandler<ApplicationClosingEventArgs> ApplicationClosing { add => m_uiapplication.ApplicationClosing += value; remove => m_uiapplication.ApplicationClosing -= value; }
        public event EventHandler<DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged { add => m_uiapplication.DockableFrameVisibilityChanged += value; remove => m_uiapplication.DockableFrameVisibilityChanged -= value; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged { add => m_uiapplication.SelectionChanged += value; remove => m_uiapplication.SelectionChanged -= value; }
    }
}
