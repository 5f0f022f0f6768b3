/*
 * Fills a multi-select combo box with discipline choices. The first entry is "All", followed by
 * one entry for each Disciplines value handled in the switch, each keyed by text from a helper
 * call and holding the enum's integer. The finished dictionary becomes the box's items, and a
 * copy of it its selection, so every entry starts selected.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.Commons.UI.UserControls;
using Support;

namespace AlneNex.One.SheetLink.ViewModels
{
    public partial class ItemNavigatorModel : ViewModelBase
    {
        #region DisciplinesList

        internal static void WFM(MultiSelectComboBox comboBox)
        {
            var disciplines = new Dictionary<string, object>();
            // The first entry holds the string "All" while every other entry holds an int, so code
            // that reads the values must handle both types.
            disciplines.Add(xag.cqvy(), "All");
            // Enum values that have no case in the switch are skipped, so a newly added discipline
            // is listed only once a case is written for it.
            foreach (var discipline in Enum.GetValues(typeof(Disciplines)).Cast<Disciplines>().ToList())
            {
                switch (discipline)
                {
                    case Disciplines.Architectural:
                        // Dictionary.Add throws ArgumentException if two helpers return the same
                        // text, because keys must be unique.
                        disciplines.Add(InstanceHolder1576.crtr(), (int)discipline);
                        break;
                    case Disciplines.Structural:
                        disciplines.Add(SharedHolder394.bjte(), (int)discipline);
                        break;
                    case Disciplines.Mechanical:
                        disciplines.Add(InstanceHolder363.bcxy(), (int)discipline);
                        break;
                    case Disciplines.Electrical:
                        disciplines.Add(Holder142.bohl(), (int)discipline);
                        break;
                    case Disciplines.Plumbing:
                        disciplines.Add(nrf.bxhs(), (int)discipline);
                        break;
                    case Disciplines.Drainage:
                        disciplines.Add(mbm.btyr(), (int)discipline);
                        break;
                    case Disciplines.FireProtection:
                        disciplines.Add(SableDial.brrd(), (int)discipline);
                        break;
                }
            }
            comboBox.ItemsSource = disciplines;
            var selected = new Dictionary<string, object>(disciplines);
            comboBox.SelectedItems = selected;
        }
        #endregion
    }
}
