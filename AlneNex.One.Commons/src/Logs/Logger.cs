/*
 * Wraps an NLog logger that writes structured events to its own file. The constructor rewires the
 * shared NLog configuration: it renames the FileTarget called jsonFile after the plugin, points it
 * at a new tick-stamped file and routes only this logger's events to it. The caller-info overloads
 * turn the caller's file and member into a location string and forward to the params-based Info
 * and Error. Those copy extra values into numbered event properties.
 */
using Application;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Interfaces;
using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using LogLevel = NLog.LogLevel;

namespace AlneNex.One.Commons.Logs
{
    public class Logger : ICustomLogger, IDisposable
    {
        private NLog.Logger _logger;
        private readonly string _pluginName;
        private readonly string _rootFolder;

        /// <summary>
        /// New Logger to create log files inside given folder. If folder not exist, it will use a Log folder inside the backup folder.
        /// </summary>
        /// <param name="rootFolder">Custom Folder path which exist in Disks </param>
        /// <param name="pluginName">Logger file name prefix</param>
        public Logger(string rootFolder, string pluginName)
        {
            _pluginName = pluginName;
            _rootFolder = rootFolder;

            ConfigureLogger(pluginName);
        }

        private void ConfigureLogger(string loggerName)
        {
            // The current configuration must already exist and contain a FileTarget named
            // jsonFile. That target object is renamed and retargeted in place.
            LogConfiguration.EnsureJsonTarget();
            LoggingConfiguration config = NLog.LogManager.Configuration;
            var jsonTarget = config.FindTargetByName<FileTarget>("jsonFile");
            var newConfig = LogManager.Configuration ?? new LoggingConfiguration();
            string logDirectoryPath = SetLogDirectoryPath();
            FileSystemHelpers.CreateDirectory(logDirectoryPath, 5);
            jsonTarget.Name = loggerName;
            // Ticks make every Logger instance write a new file, e.g. MyPlugin- followed by the
            // tick count and .log.
            jsonTarget.FileName = Path.Combine(logDirectoryPath, loggerName + "-" + DateTime.Now.Ticks.ToString() + ".log");
            newConfig.AddTarget(jsonTarget);
            // Events from the logger named loggerName at Debug through Fatal reach this target.
            // Assigning the configuration back makes NLog apply the change.
            newConfig.AddRule(LogLevel.Debug, LogLevel.Fatal, jsonTarget, loggerName);
            LogManager.Configuration = newConfig;
            _logger = LogManager.GetLogger(loggerName);
        }

        public string FileName => LogManager.Configuration?.FindTargetByName<FileTarget>(_pluginName)?.FileName?.Render(LogEventInfo.CreateNullEvent());

        public string GetLogFolder()
        {
            // An existing root folder is used as is. Otherwise the result is the Log subfolder
            // of the path from BackupFolderPathFor.
            if (_rootFolder.IsDirectoryExists())
                return _rootFolder;

            return Path.Combine(this.BackupFolderPathFor(), "Log");
        }

        private string SetLogDirectoryPath()
        {
            // Logs go straight into an existing root folder. Otherwise they go into a Log
            // subfolder of the path from BackupFolderPathFor, created if missing.
            if (_rootFolder.IsDirectoryExists())
                return _rootFolder;

            string startUpFolder = Path.Combine(this.BackupFolderPathFor(), "Log");
            if (!Directory.Exists(startUpFolder))
            {
                Directory.CreateDirectory(startUpFolder);
            }
            return startUpFolder;
        }

        public void Enter([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            // The location is the caller's file name from GetFileNameFromPathWithOutExtension plus
            // the member name, e.g. Foo.Run. The explicit empty array binds the call to the params
            // overload instead of the caller-info one.
            string location = sourceFilePath.GetFileNameFromPathWithOutExtension() + "." + memberName;
            Info("Enter " + location, Array.Empty<object>());
        }

        public void Exit([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            string location = sourceFilePath.GetFileNameFromPathWithOutExtension() + "." + memberName;
            Info("Exit " + location, Array.Empty<object>());
        }

        public void Info(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            string location = sourceFilePath.GetFileNameFromPathWithOutExtension() + "." + memberName;
            // Example: message "Saved" from Foo.Run is logged as Saved(Foo.Run).
            Info(message + "(" + location + ")", Array.Empty<object>());
        }

        public void Info(string msg, params object[] parameters)
        {
            var log = new LogEventInfo();
            log.Level = LogLevel.Info;
            log.Message = msg;

            // Parameters 
            if (parameters != null)
            {
                // Extra values become properties Item_0, Item_1 and so on, in argument order; a
                // null array adds none.
                for (int i = 0; i < parameters.Count(); i++)
                    log.Properties.Add("Item_" + (i), parameters[i]);
            }

            _logger.Log(log);
        }

        public void Error(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            string location = sourceFilePath.GetFileNameFromPathWithOutExtension() + "." + memberName;
            Error(location, ex, Array.Empty<object>());
        }

        public void Error(string funcName, Exception ex)
        {
            Error(funcName, ex, Array.Empty<object>());
        }

        public void Error(string funcName, Exception ex, params object[] parameters)
        {
            var log = new LogEventInfo();
            log.Level = LogLevel.Error;

            // The event gets no message text. The exception is stored as one Function property,
            // and only the first inner exception's message is kept.
            log.Properties["Function"] = new ExceptionInfo
            {
                FunctionName = funcName,
                Name = ex.GetType().Name,
                FullName = ex.GetType().FullName,
                Message = ex.Message,
                InnerException = ex.InnerException != null ? ex.InnerException.Message : string.Empty,
                StackTrace = GetSourceFromExceptionSafe(ex),
            };

            // Parameters 
            if (parameters != null)
            {
                for (int i = 0; i < parameters.Count(); i++)
                    log.Properties.Add("Item_" + (i), parameters[i]);
            }

            _logger.Log(log);
        }

        public void Log(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            Info(message, sourceFilePath, memberName);
        }

        public void Log(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            Error(ex, sourceFilePath, memberName);
        }

        public void LogError(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            Error(ex, sourceFilePath, memberName);
        }

        public void LogMethodCallingException(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            Error(ex, sourceFilePath, memberName);
        }

        public void Fatal(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            Error(ex, sourceFilePath, memberName);
        }

        public void Warning(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            string location = sourceFilePath.GetFileNameFromPathWithOutExtension() + "." + memberName;
            _logger.Log(new LogEventInfo { Level = LogLevel.Warn, Message = message + "(" + location + ")" });
        }

        public void Debug(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            string location = sourceFilePath.GetFileNameFromPathWithOutExtension() + "." + memberName;
            _logger.Log(new LogEventInfo { Level = LogLevel.Debug, Message = ex.ToString() + "(" + location + ")" });
        }

        public void TryLogInfo(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            try
            {
                Info(message, sourceFilePath, memberName);
            }
            catch (Exception)
            { }
        }

        private static string GetSourceFromExceptionSafe(Exception d)
        { 
            try
            {
                // If reading the source fails, that failure's message goes into the StackTrace
                // field instead, so error logging does not throw here.
                return d.GetSourceFromException();
            }
            catch (Exception ex)
            { 
                return ex.Message;
            }
        }

        public void Dispose()
        {
            try
            {
                // Flush acts on all NLog targets, not only this logger's. After Dispose this
                // instance holds no logger and must not be used for logging.
                LogManager.Flush();
                _logger = null;
            }
            catch (Exception)
            { }
        }
    }
}
