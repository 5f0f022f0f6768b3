/*
 * The drawing import that the import and export windows raise. A window sets the file and the
 * family template on Instance and raises PointCloudExternalEventRequest; Revit then runs Execute,
 * which hands them to ImportCommand.ImportDxfFileInSelectedFamily. With OpenFamilyDoc the drawing
 * goes into a new family made from the template named AssociatedPerFamilyName in Revit's family
 * template folder, otherwise into the active document's active view. The other options stay with
 * the request as the windows set them; the import does not read them. MainWindow is the window of
 * the tool that raised the import, when it has one.
 */
using System.Windows;
using Autodesk.Revit.UI;
using AlneNex.One.PointKit.Core.ExternalCommands;
using AlneNex.One.PointKit.Core.Helpers;
using AlneNex.One.PointKit.Models;

namespace AlneNex.One.PointKit
{
    internal class IdlePointCloudEventHandler : IExternalEventHandler
    {
        private ExternalEvent _pointCloudExternalEventRequest;

        internal static IdlePointCloudEventHandler Instance { get; } = new IdlePointCloudEventHandler();

        public Window MainWindow { get; set; }

        public bool OpenFamilyDoc { get; set; }

        public string FileNamePath { get; set; }

        public string AssociatedPerFamilyName { get; set; }

        public bool IsFixToCamera { get; set; }

        public bool IsLocked { get; set; }

        public TemplateType PerFamilyTemplate { get; set; }

        /// <summary>
        /// Made on first use, which comes from a window a command shows, so inside Revit's API
        /// context where external events may be made.
        /// </summary>
        public ExternalEvent PointCloudExternalEventRequest => _pointCloudExternalEventRequest ??= ExternalEvent.Create(this);

        public void Execute(UIApplication app)
        {
            RevitDocument.UpdateActiveUIApplication(app);
            ImportCommand.ImportDxfFileInSelectedFamily(FileNamePath, app.Application.FamilyTemplatePath, AssociatedPerFamilyName, false, OpenFamilyDoc);
        }

        public string GetName()
        {
            return "PointKit Drawing Import Event";
        }
    }
}
