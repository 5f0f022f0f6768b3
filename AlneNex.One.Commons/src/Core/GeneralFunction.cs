/*
 * The add-in's shared services. GetService resolves from one IoC container, which holds the
 * ICustomLogger from the start (a Logger writing to the add-in's backup log folder until
 * AddApplication points it at the folder of the host's log file). RegisterPlugin records a plugin
 * and joins it to the sign-in and sign-out events through its LicenseEventHandler, which
 * OnShutdown finishes. RaiseEvent queues a unit of work for the shared external event; the caller
 * then raises that event and its handler runs the queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Container;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.WindowControl;
using Logger = AlneNex.One.Commons.Logs.Logger;
using NLog;

namespace AlneNex.One.Commons.Core
{
    public static class GeneralFunction
    {
        public const string LoggerName = "AlneNexOne";

        private static readonly List<string> _plugins = new List<string>();

        static GeneralFunction()
        {
            Container.RegisterSingleton<ICustomLogger>(c => new Logger(string.Empty, LoggerName));
            Container.RegisterSingleton(ActiveDocumentHandler.Instance);
        }

        public static IoC Container { get; } = new IoC();

        /// <summary>
        /// The host's log file given at start (Revit's journal).
        /// </summary>
        public static string HostLogFilename { get; private set; }

        public static IReadOnlyList<string> Plugins => _plugins;

        public static string Status { get; private set; } = string.Empty;

        /// <summary>
        /// The registered service, or null when none is registered.
        /// </summary>
        public static T GetService<T>()
        {
            return Container.GetService<T>(true);
        }

        /// <summary>
        /// Registers the add-in with the host's log file: from now on the logger writes beside it.
        /// </summary>
        public static void AddApplication(string hostLogFilename)
        {
            HostLogFilename = hostLogFilename;
            var logFolder = Path.GetDirectoryName(hostLogFilename) ?? string.Empty;
            Container.Unregister<ICustomLogger>();
            Container.RegisterSingleton<ICustomLogger, Logger>(new Logger(logFolder, LoggerName));
        }

        public static void RegisterPlugin(string pluginName)
        {
            if (_plugins.Contains(pluginName)) return;
            _plugins.Add(pluginName);

            var licenseEventHandler = new LicenseEventHandler(pluginName);
            licenseEventHandler.Subscribe();
            Container.Unregister<LicenseEventHandler>();
            Container.RegisterSingleton(licenseEventHandler);
        }

        public static void SetStatus(string status)
        {
            Status = status ?? string.Empty;
        }

        /// <summary>
        /// Queues <paramref name="eventInfo"/> for <paramref name="externalEvent"/>, which must be
        /// the add-in's shared event (RevitApplication.EventHandler).
        /// </summary>
        public static void RaiseEvent(ExternalEvent externalEvent, ExternalEventInfo eventInfo)
        {
            if (externalEvent == null || !ReferenceEquals(externalEvent, RevitApplication.EventHandler))
                throw new InvalidOperationException("The add-in's external event has not been created; the add-in has not started.");

            RevitApplication.Queue.Enqueue(eventInfo);
        }

        /// <summary>
        /// Ends the session: the plugin list is cleared and the log is written out.
        /// </summary>
        public static void Close()
        {
            _plugins.Clear();
            LogManager.Flush();
        }
    }
}
