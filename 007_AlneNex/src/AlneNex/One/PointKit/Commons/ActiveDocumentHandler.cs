/*
 * Ties a tool window to the document it works on: SetWindow records the Revit session, the window
 * and its document, and the active UI document is read from the session. Document validators
 * (IDocumentValidator) test it; the tools reach it as Instance or through the service container.
 */
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Commons
{
    public class ActiveDocumentHandler
    {
        public static ActiveDocumentHandler Instance { get; } = new ActiveDocumentHandler();

        public UIApplication UIApplication { get; private set; }

        public Window Window { get; private set; }

        public Document Document { get; private set; }

        public UIDocument ActiveUIDocument => UIApplication?.ActiveUIDocument;

        public void SetWindow(UIApplication uiApplication, Window window, Document document)
        {
            UIApplication = uiApplication;
            Window = window;
            Document = document;
        }
    }
}
