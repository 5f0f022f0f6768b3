/*
 * State the ParaManager windows and models share while the tool runs: whether the document being
 * edited is a family, the settings, the open model window and what it hands between its tabs.
 * The command sets them when it opens a window. Written from their callers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using AlneNex.One.ParaManager.Core.Models;

namespace AlneNex.One.ParaManager
{
    public static class GlobalProperties
    {
        public static bool IsFamilyDocument { get; set; }

        public static Properties.Settings Settings => Properties.Settings.Default;
    }

    public static class Globals
    {
        /// <summary>The open model window, so that the command shows it again instead of opening a second one.</summary>
        public static Window ModelWindow { get; set; }

        public static bool ModelWindowIsClosed { get; set; } = true;

        /// <summary>The filter of the grid on the window's active tab.</summary>
        public static Predicate<object> SearchFilter { get; set; }

        /// <summary>The parameter grid's columns as the last window left them, for the next window.</summary>
        public static List<Column> SelectedItem { get; set; }

        /// <summary>True while the family tab, whose grid has the transfer context menu, is active.</summary>
        public static bool TransferContextMenu { get; set; }
    }
}
