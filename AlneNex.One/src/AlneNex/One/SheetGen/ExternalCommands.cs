/*
 * Two Revit commands that open the main sheet-generation window or the view manager window, or
 * bring an existing one forward when mtdServiceProvider already returns it. On a first open each
 * command checks the license, loads document data through DocumentAccessProvider, and builds the
 * window from a service in ContainerHolder.SecondaryContainer. The window is shown modelessly
 * under Revit. A FailuresProcessing handler deletes warnings only while Execute runs. Whenever
 * both windows are open, the view manager gets UseMainWindowSettings set.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using AlneNex.One.disGeneratedServiceProvider;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Models.Interfaces;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.SheetGen.Windows.WindowControls;
using Support;

namespace AlneNex.One.SheetGen
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so any model change must open
    /// its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class MainCommand : ExternalCommandBase
    {
        public MainCommand()
        {
            _pluginInfo = new PluginInfo { Id = PluginConstants.PluginId, Name = PluginConstants.PluginName };
        }

        /// <summary>
        /// Reuses an open main window, or else builds one. Then it links the view manager to it if
        /// that window exists.
        /// </summary>
        public override Result Execute()
        {
            try
            {
                UsageTracker.StartCommand(PluginConstants.PluginName);
                // A registered main window is only brought forward. No license check, data load or
                // new window happens on this path.
                if (mtdServiceProvider.GetService<IMainWindow>() != null)
                    ((MainWindow)mtdServiceProvider.GetService<IMainWindow>()).BringIntoView();
                else
                {
                    // Subscribed before the document data loads and the cancellation event so the
                    // warnings they raise are deleted; the finally block removes it again.
                    _uiApp.Application.FailuresProcessing += FilterFailureMessages;
                    DocumentAccessProvider.Instance.Init(_uiApp);
                    SheetsRepository.Load(DocumentAccessProvider.Instance.CurrentDocument);
                    SheetGenServices.Register(ContainerHolder.SecondaryContainer, DocumentAccessProvider.Instance.CurrentDocument);

                    CheckLicense();
                    // Passing false makes GetService throw when the service is not registered;
                    // SheetGenServices registers it with the jobs.
                    ICancellationManagerService cancellationManager = ContainerHolder.SecondaryContainer.GetService<ICancellationManagerService>(false);
                    if (cancellationManager != null)
                        GenericExternalEventInfo.Raise(_ => cancellationManager.Reset());

                    var mw = new MainWindow(ContainerHolder.SecondaryContainer.GetService<IMainWindow>(false));
                    SetOwner(mw);
                    // Show is modeless, so Execute returns and the finally block unhooks the
                    // filter while the window stays open; later edits from it are not filtered.
                    mw.Show();
                }

                if (mtdServiceProvider.GetService<IViewManager>() != null)
                {
                    ((ViewManager)mtdServiceProvider.GetService<IViewManager>()).UseMainWindowSettings = true;
                }
            }
            finally
            {
                _uiApp.Application.FailuresProcessing -= FilterFailureMessages;
            }

            // Placed after the finally block, so it runs only when no exception escaped the try.
            UsageTracker.EndCommand(PluginConstants.PluginName);
            return Result.Succeeded;
        }

        /// <summary>
        /// Deletes every message whose severity equals the warning constant. Errors and other
        /// severities are skipped and go through Revit's normal failure handling.
        /// </summary>
        private void FilterFailureMessages(object sender, FailuresProcessingEventArgs args)
        {
            FailuresAccessor _failures = args.GetFailuresAccessor();
            foreach (FailureMessageAccessor _failuremessage in _failures.GetFailureMessages())
            {
                if (!_failuremessage.GetSeverity().Equals(ExtractingServiceConstants.WarningFailureMessageSeverity))
                    continue;
                _failures.DeleteWarning(_failuremessage);
            }
        }
    }

    /// <summary>
    /// Works like MainCommand for the view manager, but also registers the new window in
    /// mtdServiceProvider so a second run finds it and brings it forward.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ViewManagerCommand : ExternalCommandBase
    {
        public ViewManagerCommand()
        {
            _pluginInfo = new PluginInfo { Id = PluginConstants.PluginId, Name = PluginConstants.PluginName };
        }

        public override Result Execute()
        {
            try
            {
                UsageTracker.StartCommand(PluginConstants.PluginName);
                if (mtdServiceProvider.GetService<IViewManager>() != null)
                {
                    ((ViewManager)mtdServiceProvider.GetService<IViewManager>()).BringIntoView();
                }
                else
                {
                    CheckLicense();
                    DocumentAccessProvider.Instance.Init(_uiApp);
                    SheetGenServices.Register(ContainerHolder.SecondaryContainer, DocumentAccessProvider.Instance.CurrentDocument);
                    _ = _uiApp;
                    var thisRevitDoc = _uiApp.ActiveUIDocument;

                    _uiApp.Application.FailuresProcessing += FilterFailureMessages;

                    var thisDoc = thisRevitDoc.Document;

                    var viewManager = new ViewManager(ContainerHolder.SecondaryContainer.GetService<IViewManager>(false));
                    // Registered before InitializeContent, and the following lines read the window
                    // back from the provider, so this order must be kept.
                    mtdServiceProvider.SetService(viewManager);
                    viewManager.InitializeContent();
                    SetOwner((ViewManager)mtdServiceProvider.GetService<IViewManager>());
                    ((ViewManager)mtdServiceProvider.GetService<IViewManager>()).Show();
                }

                // If the main window is already open, the view manager is told to follow its
                // settings.
                if (mtdServiceProvider.GetService<IMainWindow>() != null)
                {
                    ((ViewManager)mtdServiceProvider.GetService<IViewManager>()).UseMainWindowSettings = true;
                }

                // Both sit inside the try, so the finally unhook runs after them.
                UsageTracker.EndCommand(PluginConstants.PluginName);
                return Result.Succeeded;
            }
            finally
            {
                _uiApp.Application.FailuresProcessing -= FilterFailureMessages;
            }
        }

        /// <summary>
        /// Same warning-deleting filter as MainCommand.FilterFailureMessages, hooked only for this
        /// command's Execute.
        /// </summary>
        private void FilterFailureMessages(object sender, FailuresProcessingEventArgs args)
        {
            FailuresAccessor _failures = args.GetFailuresAccessor();
            foreach (FailureMessageAccessor _failuremessage in _failures.GetFailureMessages())
            {
                if (!_failuremessage.GetSeverity().Equals(ExtractingServiceConstants.WarningFailureMessageSeverity))
                    continue;
                _failures.DeleteWarning(_failuremessage);
            }
        }
    }
}
