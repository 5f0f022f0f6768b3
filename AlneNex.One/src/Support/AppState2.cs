/*
 * Static holder for state shared across the interface: the main window, a family-environment flag
 * and the current search filter predicate, all readable and writable from anywhere in the
 * assembly.
 */
using System;
using System.Windows;

namespace Support
{
    /// <summary>
    /// Hold All Control Items
    /// </summary>
    internal static class AppState2
    {
        /// <summary>
        /// Create It so We can have one instance of MainWindow to easily Access it later
        /// </summary>
        internal static Window MainWindow { get; set; }

        internal static bool IsInFamilyEnv { get; set; }


        internal static Predicate<object> SearchTextFilter { get; set; }


 
    }

}
