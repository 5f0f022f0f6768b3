/*
 * Base of the ribbon commands. Revit calls Execute(commandData, ref message, elements): it keeps
 * the application and active document in _uiApp and _uiDoc, asks the licence check for the
 * command's plugin, and only when the check passes runs the subclass's Execute(). A refused
 * licence ends the command as Cancelled without running its work. An exception from the work is
 * kept in ExMessage and handed to OnException, and the command reports Failed.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.Licensing;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.Core.Base
{
    public abstract class ExternalCommandBase : IExternalCommand
    {
        protected UIApplication _uiApp;
        protected UIDocument _uiDoc;
        protected PluginInfo _pluginInfo;

        protected ExternalCommandBase()
        {
        }

        public ExternalCommandArgs Args { get; private set; }

        public string ExMessage { get; protected set; }

        public Exception Exception { get; protected set; }

        public PluginInfo PluginInfo => _pluginInfo;

        public UIDocument UiDoc => _uiDoc ?? _uiApp?.ActiveUIDocument;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            _uiApp = commandData.Application;
            _uiDoc = _uiApp?.ActiveUIDocument;
            Args = new ExternalCommandArgs(commandData, elements, this);
            try
            {
                CheckLicense();
                return Execute();
            }
            catch (LicenseNotValidException ex)
            {
                message = ex.Message;
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                Exception = ex;
                ExMessage = ex.Message;
                _pluginInfo?.GetLogger()?.Log(ex);
                OnException();
                message = ExMessage;
                return Result.Failed;
            }
        }

        public abstract Result Execute();

        /// <summary>
        /// Asks the licence check under the name licensing was started with (the add-in's, one
        /// licence for all its tools). When it refuses, the sign-in window is offered once and the
        /// check asked again; a second refusal stops the command with LicenseNotValidException.
        /// </summary>
        protected void CheckLicense()
        {
            var pluginName = AlneNexApplication.PluginName ?? string.Empty;
            if (LicenseChecker.IsLicenseValid(pluginName)) return;
            LicenseChecker.Login(pluginName);
            if (LicenseChecker.IsLicenseValid(pluginName)) return;
            throw new LicenseNotValidException(pluginName);
        }

        /// <summary>
        /// The licence check as a yes/no answer, for commands that end themselves when it refuses.
        /// </summary>
        protected bool CanExecute()
        {
            try
            {
                CheckLicense();
                return true;
            }
            catch (LicenseNotValidException)
            {
                return false;
            }
        }

        /// <summary>
        /// The check run before a command's work starts: a document must be open and the licence
        /// must be valid.
        /// </summary>
        protected bool CheckPreExecUpdate()
        {
            return _uiApp?.ActiveUIDocument != null && CanExecute();
        }

        /// <summary>
        /// Points the command at the active document before its work starts.
        /// </summary>
        protected void CommandSetup()
        {
            _uiDoc = _uiApp.ActiveUIDocument;
            _pluginInfo?.GetLogger()?.Info($"{_pluginInfo.GetPluginName()} {GetType().Name} started");
        }

        public virtual void OnException()
        {
            Args?.Log.MessageBox(ExMessage);
        }

        /// <summary>
        /// Makes the host's main window the owner of the given window.
        /// </summary>
        public void SetOwner(Window window)
        {
            if (window == null || _uiApp == null) return;
            new WindowInteropHelper(window).Owner = _uiApp.MainWindowHandle;
        }

        public void ShowForm(Window window)
        {
            if (window == null) return;
            SetOwner(window);
            window.Show();
        }
    }

    /// <summary>
    /// What Revit handed to the command, and the log that reports to the user.
    /// </summary>
    public sealed class ExternalCommandArgs
    {
        public ExternalCommandArgs(ExternalCommandData commandData, ElementSet elements, ExternalCommandBase command)
        {
            CommandData = commandData;
            Elements = elements;
            Log = new ExternalCommandLog(command);
        }

        public ExternalCommandData CommandData { get; }

        public ElementSet Elements { get; }

        public ExternalCommandLog Log { get; }
    }

    public sealed class ExternalCommandLog
    {
        private readonly ExternalCommandBase _command;

        public ExternalCommandLog(ExternalCommandBase command)
        {
            _command = command;
        }

        /// <summary>
        /// Logs the message with the plugin's logger and shows it in a host dialog.
        /// </summary>
        public void MessageBox(string message)
        {
            var info = _command.PluginInfo;
            info?.GetLogger()?.Log(message ?? string.Empty);
            TaskDialog.Show(info?.GetPluginName() ?? _command.GetType().Name, message ?? string.Empty);
        }
    }

    public sealed class LicenseNotValidException : Exception
    {
        public LicenseNotValidException(string pluginName)
            : base($"No valid licence for {pluginName}.")
        {
            PluginName = pluginName;
        }

        public string PluginName { get; }
    }
}
