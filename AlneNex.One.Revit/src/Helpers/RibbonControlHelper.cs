/*
 * Adds a panel to a ribbon tab and returns an already registered panel when the tab and panel
 * names match. The registry is a dictionary from tab name to panel name to panel, read by
 * reflection from a non-public static field of UIApplication. For an existing AdWindows tab, a
 * new AdWindows panel is wrapped in a Revit RibbonPanel through a non-public constructor,
 * registered and then attached. Otherwise the public API creates both the tab and the panel.
 */
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Windows;
using System.Windows.Controls;
using RibbonPanel = Autodesk.Revit.UI.RibbonPanel;



namespace AlneNex.One.Revit.Helpers
{
    public static class RibbonControlHelper
    {

        public static RibbonPanel CreatePanel(this UIControlledApplication application, string panelName, string tabName)
        {
            // Returning the registered panel means repeated calls with the same tab and panel
            // names do not add a second panel.
            if (GetPanels().TryGetValue(tabName, out var ownerRibbonPanelsDict) && ownerRibbonPanelsDict.TryGetValue(panelName, out var _ownerRibbonPanel))
            {
                return _ownerRibbonPanel;
            }


            RibbonTab ribbonTab = null;

            foreach (RibbonTab item in ComponentManager.Ribbon.Tabs)
            {
                // A tab matches on either its visible title or its automation name, compared
                // case-sensitively, and the first matching tab is used.
                if (item.Title.Equals(tabName) || item.AutomationName.Equals(tabName))
                {
                    ribbonTab = item;
                    break;
                }
            }

            if (ribbonTab != null)
            {
                if (GetPanels().TryGetValue(ribbonTab.Title, out var titlePanelsDict) && titlePanelsDict.TryGetValue(panelName, out var titleRibbonPanel))
                {
                    return titleRibbonPanel;
                }

                // The registry entry is stored under the tab's Title rather than under tabName, so
                // the early return above finds it when callers pass that title.
                var (ownerWindowsRibbonPanel, ownerRibbonPanel) = CreateRibbonPanel(ribbonTab.Title, panelName);

                // CreateRibbonPanel only builds and registers the panel, and appending it here is
                // what puts it on the tab.
                ribbonTab.Panels.Add(ownerWindowsRibbonPanel);

                return ownerRibbonPanel;
            }

            application.CreateRibbonTab(tabName);

            return application.CreateRibbonPanel(tabName, panelName);
        }

        private static (Autodesk.Windows.RibbonPanel ownerWindowsRibbonPanel, RibbonPanel targetRibbonPanel) CreateRibbonPanel(string targetTabName, string targetRibbonPanelName)
        {

            var ownerWindowsRibbonPanel = new Autodesk.Windows.RibbonPanel();

            var panelSource = new RibbonPanelSource();
            panelSource.Title = targetRibbonPanelName;
            ownerWindowsRibbonPanel.Source = panelSource;


            if (!GetPanels().TryGetValue(targetTabName, out Dictionary<string, RibbonPanel> ownerRibbonPanelsDict))
            {
                ownerRibbonPanelsDict = new Dictionary<string, RibbonPanel>();
                GetPanels()[targetTabName] = ownerRibbonPanelsDict;
            }


            RibbonPanel targetRibbonPanel = GetRibbonPanel(ownerWindowsRibbonPanel, targetTabName);
            targetRibbonPanel.Name = targetRibbonPanelName;
            ownerRibbonPanelsDict[targetRibbonPanelName] = targetRibbonPanel;

            return (ownerWindowsRibbonPanel, targetRibbonPanel);
        }

        static RibbonPanel GetRibbonPanel(Autodesk.Windows.RibbonPanel ownerWindowsRibbonPanel, string tabName)
        {
            // Finds the non-public instance constructor that wraps an AdWindows panel together
            // with its tab name.
            ConstructorInfo ribbonPanelConstructor = typeof(RibbonPanel).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, [typeof(Autodesk.Windows.RibbonPanel), typeof(string)]);

            return (RibbonPanel)ribbonPanelConstructor.Invoke([ownerWindowsRibbonPanel, tabName]);
        }

        static Dictionary<string, Dictionary<string, RibbonPanel>> GetPanels()
        {
            return (Dictionary<string, Dictionary<string, RibbonPanel>>)typeof(UIApplication)
            .GetField("m_ItemsNameDictionary", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).GetValue(null);
        }
    }

}
