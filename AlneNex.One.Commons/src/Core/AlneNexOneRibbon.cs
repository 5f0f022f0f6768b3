/*
 * The add-in's ribbon: one tab with a panel per tool and a push button per tool command. Each
 * button names the loader assembly and the command's proxy class there (the same full name as the
 * real command in the add-in), and the proxy availability class. Build first adds every button,
 * then gives each its tooltip (the tool's LangDict* text) and its images (blank placeholders, as
 * the tools ship no ribbon icons), since both of those are WPF-side.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;
using AlneNex.One.LanDict.LanguageDictionary;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.Commons.Core
{
    public static class AlneNexOneRibbon
    {
        public const string TabName = "AlneNexOne";

        private const string IfOpenDoc = "AlneNex.One.Commons.Core.AvailableIfOpenDoc";
        private const string IfModelDoc = "AlneNex.One.Commons.Core.AvailableIfModelDocOpened";
        private const string PointKitAvailability = "AlneNex.One.PointKit.RibbonHandler+";

        private const string HideInViewsToolTip = "Hide or unhide selected elements, or all elements from their categories, across multiple Revit views.";

        /// <summary>
        /// One button: its panel, name, text, proxy command class, availability class and tooltip.
        /// </summary>
        public sealed class ButtonSpec
        {
            public ButtonSpec(string panel, string name, string text, string className, string availabilityClassName, Func<string> toolTip)
            {
                Panel = panel; Name = name; Text = text; ClassName = className; AvailabilityClassName = availabilityClassName; ToolTip = toolTip;
            }

            public string Panel { get; }
            public string Name { get; }
            public string Text { get; }
            public string ClassName { get; }
            public string AvailabilityClassName { get; }
            public Func<string> ToolTip { get; }
        }

        public static IReadOnlyList<ButtonSpec> Buttons { get; } = new List<ButtonSpec>
        {
            new ButtonSpec("OneFilter", "btnOneFilter", "OneFilter", "AlneNex.One.OneFilter.Command", IfModelDoc, () => LangDictOF.OneFilterPushButtonTooltip),
            new ButtonSpec("OneFilter", "btnSelectionsManager", "Selections\nManager", "AlneNex.One.OneFilter.ToggleSelectionManagerPaneCommand", IfModelDoc, () => LangDictOF.ManagerPushButtonTooltip),
            new ButtonSpec("OneFilter", "btnRegisterSelectionsManager", "Register\nSelections", "SelectionsManager.Commands.RegisterSelectionsManagerCommand", IfModelDoc, () => LangDictOF.ManagerPushButtonTooltip),
            new ButtonSpec("OneFilter", "btnMonitorOnIdling", "Monitor\nIdling", "SelectionsManager.Commands.MonitorOnIdlingCommand", IfModelDoc, () => LangDictOF.ManagerPushButtonTooltip),
            new ButtonSpec("OneFilter", "btnMonitorOnViewActivated", "Monitor\nViews", "SelectionsManager.Commands.MonitorOnViewActivatedCommand", IfModelDoc, () => LangDictOF.ManagerPushButtonTooltip),
            new ButtonSpec("OneParameter", "btnOneParameter", "OneParameter", "AlneNex.One.OneParameter.Core.Base.ExternalCommand", IfModelDoc, () => LangDictOP.OneParameterPushBottomToolTip),
            new ButtonSpec("Sheets", "btnSheetGen", "SheetGen", "AlneNex.One.SheetGen.MainCommand", IfModelDoc, () => LangDictSG.PushButtonTooltipSheetGen),
            new ButtonSpec("Sheets", "btnViewManager", "View\nManager", "AlneNex.One.SheetGen.ViewManagerCommand", IfModelDoc, () => LangDictSG.PushButtonTooltipViewManager),
            new ButtonSpec("Sheets", "btnSheetLink", "SheetLink", "AlneNex.One.SheetLink.CommandSheetLink", IfModelDoc, () => LangDictSL.PushButtonTooltipSheetLink),
            new ButtonSpec("Sheets", "btnPanelLink", "PanelLink", "AlneNex.One.PanelLink.Panelschedules", IfModelDoc, () => LangDictSL.PushButtonTooltipPanelLink),
            new ButtonSpec("TableGen", "btnTableGen", "TableGen", "AlneNex.One.TableGen.Core.CommandTableGen", IfModelDoc, () => LangDictTG.PushButtonTooltip),
            new ButtonSpec("TableGen", "btnAutoSync", "Auto\nSync", "AlneNex.One.TableGen.Core.CommandAutoSync", IfModelDoc, () => LangDictTG.PushButtonTooltip),
            new ButtonSpec("Families", "btnFamilyReviser", "Family\nReviser", "AlneNex.One.FamilyReviser.Core.ExternalCommands.CommandFamilyReviser", IfOpenDoc, () => LangDictFR.PushButtonTooltip),
            new ButtonSpec("Families", "btnParaManager", "ParaManager", "AlneNex.One.ParaManager.Core.ExternalCommands.CommandParaManager", IfOpenDoc, () => LangDictPM.PushButtonTooltip),
            new ButtonSpec("Views", "btnReOrdering", "ReOrdering", "AlneNex.One.ReOrdering.Command", IfModelDoc, () => LangDictRO.PushButtonTooltip),
            new ButtonSpec("Views", "btnViewAligner", "View\nAligner", "AlneNex.One.ViewAligner.ExternalCommands.ViewAlignerExternalCommand", IfModelDoc, () => LangDictRevitTab.ViewAlignerToolTip),
            new ButtonSpec("Views", "btnHideInViews", "Hide in\nViews", "AlneNex.One.HideInViews.ExternalCommands.HideInViewsExternalCommand", "AlneNex.One.HideInViews.ExternalCommands.AvailableIfProjectElementSelected", () => HideInViewsToolTip),
            new ButtonSpec("Views", "btnSectionBox", "Section\nBoxer", "AlneNex.One.SectionBox.ExternalCommands.SectionBoxExternalCommand", "AlneNex.One.SectionBox.ExternalCommands.AvailableIfThreeDViewOpened", () => LangDictRevitTab.SectionBoxToolTip),
            new ButtonSpec("Views", "btnQuickViews", "QuickViews", "AlneNex.RoomPro.Core.ExternalCommands.QuickViewsCmd", IfModelDoc, () => LangDictQV.ToolTip),
            new ButtonSpec("PointKit", "btnSelectPoints", "Select\nPoints", "AlneNex.One.PointKit.PreciseSelect", PointKitAvailability + "AvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipSelectPoints),
            new ButtonSpec("PointKit", "btnSelectBetweenLevels", "Select Between\nLevels", "AlneNex.One.PointKit.Core.ExternalCommands.SelectBetweenLevels", PointKitAvailability + "AvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipSelectLevels),
            new ButtonSpec("PointKit", "btnExport", "Export", "AlneNex.One.PointKit.Core.ExternalCommands.ExportCommand", PointKitAvailability + "AvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipExport),
            new ButtonSpec("PointKit", "btnImportDxf", "Import\nDXF File", "AlneNex.One.PointKit.Core.ExternalCommands.ImportCommand", string.Empty, () => LangDictPK.PushButtonTooltipImportDXF),
            new ButtonSpec("PointKit", "btnImportPointCloud", "Import\nASCII", "AlneNex.One.PointKit.Core.ExternalCommands.ImportPointCloudCommand", PointKitAvailability + "ShowHideAvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipImportASCII),
            new ButtonSpec("PointKit", "btnUndo", "Undo", "AlneNex.One.PointKit.UndoCommand", PointKitAvailability + "UndoAvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipUndo),
            new ButtonSpec("PointKit", "btnRedo", "Redo", "AlneNex.One.PointKit.RedoCommand", PointKitAvailability + "RedoAvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipRedo),
            new ButtonSpec("PointKit", "btnReset", "Reset", "AlneNex.One.PointKit.Core.ExternalCommands.ResetCommand", PointKitAvailability + "ResetAvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipClearAll),
            new ButtonSpec("PointKit", "btnShowHide", "Show/Hide", "AlneNex.One.PointKit.Core.ExternalCommands.HideCommand", PointKitAvailability + "ShowHideAvailableIfOpenDoc", () => LangDictPK.PushButtonTooltipShowHide),
        };

        /// <summary>
        /// Builds the tab, its panels and buttons; the buttons run the proxies of
        /// <paramref name="loaderAssemblyPath"/>.
        /// </summary>
        public static IList<PushButton> Build(UIControlledApplication application, string loaderAssemblyPath)
        {
            application.CreateRibbonTab(TabName);

            var panels = new Dictionary<string, RibbonPanel>();
            var buttons = new List<PushButton>();
            foreach (var spec in Buttons)
            {
                if (!panels.TryGetValue(spec.Panel, out var panel))
                {
                    panel = application.CreateRibbonPanel(TabName, spec.Panel);
                    panels[spec.Panel] = panel;
                }

                var data = new PushButtonData(spec.Name, spec.Text, loaderAssemblyPath, spec.ClassName)
                {
                    AvailabilityClassName = spec.AvailabilityClassName
                };
                buttons.Add((PushButton)panel.AddItem(data));
            }

            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].ToolTip = Buttons[i].ToolTip();
                SetPlaceholderImages(buttons[i]);
            }

            return buttons;
        }

        private static void SetPlaceholderImages(PushButton button)
        {
            button.Image = LoadPlaceholder("Placeholder16.png");
            button.LargeImage = LoadPlaceholder("Placeholder32.png");
        }

        private static ImageSource LoadPlaceholder(string fileName)
        {
            using (Stream stream = typeof(AlneNexOneRibbon).Assembly.GetManifestResourceStream("AlneNex.One.Commons.Core.Resources." + fileName))
            {
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
