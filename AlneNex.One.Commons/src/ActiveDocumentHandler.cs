/*
 * The document the tools' windows work on. A tool hands it the window it opened over a document
 * (SetWindow); a piece of work that must not be disturbed sets a DocumentValidator for its
 * duration (the legend drawing sets one that refuses every document) and hands back the one before.
 * One instance serves the add-in (Instance); the start registers it in GeneralFunction.Container.
 */
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons
{
    public class ActiveDocumentHandler
    {
        public static ActiveDocumentHandler Instance { get; } = new ActiveDocumentHandler();

        public UIApplication UIApplication { get; private set; }

        public Window Window { get; private set; }

        public Document Document { get; private set; }

        public UIDocument ActiveUIDocument => UIApplication?.ActiveUIDocument;

        /// <summary>
        /// Tests the active document; null lets every document through.
        /// </summary>
        public IDocumentValidator DocumentValidator { get; set; }

        public void SetWindow(UIApplication uiApplication, Window window, Document document)
        {
            UIApplication = uiApplication;
            Window = window;
            Document = document;
        }
    }
}
