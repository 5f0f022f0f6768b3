// Revit API stand-in (host program): what Revit hands an external application at start-up.
namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        private UIApplication m_uiapplication;

        public UIControlledApplication(UIApplication application) { m_uiapplication = application; }
    }
}
