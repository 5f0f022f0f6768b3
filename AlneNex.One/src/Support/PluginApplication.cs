/*
 * Holds the plugin name setting and a document-opened event handler that calls run.cgag with true.
 */
using System;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

namespace Support
{
    internal class PluginApplication
    {

        #region Fields
        private static RibbonPanel _ribbonPanel;
        internal static String PluginName { get; set; } = "OneFilter";

        #endregion

        #region Methods
        public void DocumentOpened(object sender, DocumentOpenedEventArgs args)
        {
             run.cgag( true);
        }
        #endregion

    }
}
