/*
 * The rest of ApplyColorEvent: which elements share an instance's colour (the elements that
 * depend on a curtain panel, the panels and mullions of a curtain wall), the host colour of an
 * instance's colour, and the handling of the windows the host opens while colours are applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.UIBehaviours.Win32;

namespace Support
{
    internal sealed partial class ApplyColorEvent
    {
        private const uint WindowClose = 0x0010;

        /// <summary>
        /// A window the host opens while the colours are applied is closed; the failures it tells
        /// of reach the failure preprocessor.
        /// </summary>
        private static void InterceptWindow(IntPtr hwnd)
        {
            hwnd.SendMessage(WindowClose, 0, 0);
        }

        /// <summary>
        /// Whether other elements depend on the element, as the parts of a curtain panel do.
        /// </summary>
        private static bool IsHostElement(Element element) => element.GetDependentElements(null).Any(id => id != element.Id);

        private static IEnumerable<Element> GetDependentElements(Document doc, Element element) =>
            element.GetDependentElements(null).Where(id => id != element.Id).Select(doc.GetElement).Where(e => e != null);

        /// <summary>
        /// Family instances keep their own override as well.
        /// </summary>
        private static bool IsIncludedElement(Element element) => element is FamilyInstance;

        /// <summary>
        /// The panels and mullions of a curtain wall.
        /// </summary>
        private static IEnumerable<Element> GetHostWallElement(Document doc, Element element)
        {
            var grid = (element as Wall)?.CurtainGrid;
            if (grid is null) return Enumerable.Empty<Element>();
            return grid.GetPanelIds().Concat(grid.GetMullionIds()).Select(doc.GetElement).Where(e => e != null);
        }

        /// <summary>
        /// The host colour of a colour, made lighter by a positive and darker by a negative factor.
        /// </summary>
        private static Color GetColor(System.Windows.Media.Color color, float factor = 0)
        {
            byte Shade(byte channel) => (byte)Math.Clamp(factor < 0 ? channel * (1 + factor) : channel + (255 - channel) * factor, 0, 255);
            return new Color(Shade(color.R), Shade(color.G), Shade(color.B));
        }
    }
}
