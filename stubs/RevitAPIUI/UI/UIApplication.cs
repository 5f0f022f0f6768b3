// Revit API stand-in (host program): the running Revit session's UI.
// How a test or program makes a session (the one way of this stand-in):
//   var uiApp = new UIApplication(new Application());   // also becomes ExternalEvent.Application
//   var doc = new Document("Project1");  ...add elements...
//   UIDocument uiDoc = uiApp.OpenDocument(doc);          // the document becomes the active one; returns its UIDocument
//   var data = new ExternalCommandData(uiApp);           // what a ribbon button hands a command
// At start-up an external application gets new UIControlledApplication(uiApp).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class UIApplication : IDisposable
    {
        // As in Revit: the add-in panels by tab name and panel name.
        private static readonly Dictionary<string, Dictionary<string, RibbonPanel>> m_ItemsNameDictionary = new Dictionary<string, Dictionary<string, RibbonPanel>>();
        private readonly Dictionary<Guid, DockablePane> panes = new Dictionary<Guid, DockablePane>();
        private UIDocument active;

        public UIApplication(Application application)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application));
            ExternalEvent.Application = this;
        }

        public Application Application { get; }
        public UIDocument ActiveUIDocument => active != null && active.Document.IsValidObject ? active : null;
        public IntPtr MainWindowHandle { get; set; } = IntPtr.Zero;
        public Rectangle MainWindowExtents { get; set; } = new Rectangle(0, 0, 1920, 1080);
        public Rectangle DrawingAreaExtents { get; set; } = new Rectangle(0, 0, 1920, 1080);
        public AddInId ActiveAddInId { get; set; } = new AddInId(Guid.Empty);
        public bool IsViewerModeActive => false;
        public bool IsValidObject => true;

        /// <summary>Commands posted with PostCommand, in order (the host would run them after the current command).</summary>
        public List<RevitCommandId> PostedCommands { get; } = new List<RevitCommandId>();
        internal Dictionary<Guid, DockablePaneRegistration> DockablePanes { get; } = new Dictionary<Guid, DockablePaneRegistration>();

        /// <summary>Stand-in helper: opens the document in this session and makes it the active one.</summary>
        public UIDocument OpenDocument(Document document)
        {
            Application.AddDocument(document);
            return Activate(document);
        }

        public UIDocument OpenAndActivateDocument(string fileName) => OpenDocument(Application.OpenDocumentFile(fileName));

        internal UIDocument Activate(Document document)
        {
            active = new UIDocument(document) { Session = this };
            return active;
        }

        internal static void RegisterPanel(string tabName, RibbonPanel panel)
        {
            if (!m_ItemsNameDictionary.TryGetValue(tabName, out var panels)) m_ItemsNameDictionary[tabName] = panels = new Dictionary<string, RibbonPanel>();
            panels[panel.Name] = panel;
        }

        public void PostCommand(RevitCommandId commandId) => PostedCommands.Add(commandId);
        public bool CanPostCommand(RevitCommandId commandId) => commandId != null;

        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            if (DockablePanes.ContainsKey(id.Guid)) throw new Exceptions.InvalidOperationException("A pane with this id is already registered.");
            var data = new DockablePaneProviderData();
            provider.SetupDockablePane(data);
            DockablePanes[id.Guid] = new DockablePaneRegistration(title, data);
        }

        public DockablePane GetDockablePane(DockablePaneId id)
        {
            if (!DockablePanes.TryGetValue(id.Guid, out var registration)) throw new Exceptions.InvalidOperationException("No pane with this id is registered.");
            return panes.TryGetValue(id.Guid, out var pane) ? pane : panes[id.Guid] = new DockablePane(id, registration);
        }

        public static bool IsValidDockablePaneId(DockablePaneId id) => id != null;

        public AddInCommandBinding CreateAddInCommandBinding(RevitCommandId revitCommandId) => new AddInCommandBinding(revitCommandId);
        public void RemoveAddInCommandBinding(RevitCommandId revitCommandId) { }

        public event EventHandler<IdlingEventArgs> Idling;
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;
        public event EventHandler<ViewActivatingEventArgs> ViewActivating;
        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing;
        public event EventHandler<ApplicationClosingEventArgs> ApplicationClosing;
        public event EventHandler<DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged;
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>Stand-in helper: what the host does when it has nothing to do (runs the Idling handlers once).</summary>
        public void RaiseIdling() => Idling?.Invoke(this, new IdlingEventArgs());

        /// <summary>Stand-in helper: makes the view the active view of its document and raises ViewActivated.</summary>
        public void ActivateView(View view)
        {
            var previous = view.Document.ActiveView;
            if (active == null || active.Document != view.Document) Activate(view.Document);
            ViewActivating?.Invoke(this, new ViewActivatingEventArgs(view.Document, previous, view));
            view.Document.ActiveView = view;
            ViewActivated?.Invoke(this, new ViewActivatedEventArgs(view.Document, previous, view));
        }

        internal void RaiseSelectionChanged(UIDocument uiDocument) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(uiDocument.Document, uiDocument.Selection.GetElementIds()));
        internal void RaiseDockableFrameVisibilityChanged(DockablePaneId id, bool shown) => DockableFrameVisibilityChanged?.Invoke(this, new DockableFrameVisibilityChangedEventArgs(id, shown));

        public void Dispose() { }
    }

    internal sealed class DockablePaneRegistration
    {
        public DockablePaneRegistration(string title, DockablePaneProviderData data) { Title = title; Data = data; }
        public string Title { get; }
        public DockablePaneProviderData Data { get; }
    }
}
