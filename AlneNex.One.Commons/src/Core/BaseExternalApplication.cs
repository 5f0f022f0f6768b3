/*
 * Base entry point that Revit loads as an external application. OnStartup and OnShutdown catch any
 * exception from the abstract hooks, log it, and report Failed to the host instead of letting it
 * propagate. The controlled application is stored before the startup hook runs, so subclasses and
 * GetUIApplication can use it from then on.
 */
using Autodesk.Revit.UI;
using System;
using System.Reflection;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Core
{
    public abstract class BaseExternalApplication : IExternalApplication
    {

        UIControlledApplication _application;
        /// <summary>
        /// Null until OnStartup has run, since only that method sets it.
        /// </summary>
        public UIControlledApplication Application
        {
            get { return _application; }
            private set { _application = value; }
        }

        string _pluginName;
        /// <summary>
        /// Subclasses set these two values, and AlneNexExternalApplication reads them during
        /// startup, so they must be set before the startup hook runs.
        /// </summary>
        protected string PluginName
        {
            get { return _pluginName; }
            set { _pluginName = value; }
        }

        string _localAppDataFolderName;
        protected string LocalAppDataFolderName
        {
            get { return _localAppDataFolderName; }
            set { _localAppDataFolderName = value; }
        }

        /// <summary>
        /// The argument is not used; the hook reads the stored Application instead.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            try
            {
                OnShutdown();
            }
            catch (Exception ex)
            {
                GeneralFunction.GetService<ICustomLogger>().Log(ex);
                return Result.Failed;
            }

            return Result.Succeeded;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            try
            {
                // Assigned before the hook so that the hook can already read Application.
                Application = application;
                OnStartup();
            }
            catch (Exception ex)
            {
                GeneralFunction.GetService<ICustomLogger>().Log(ex);
                return Result.Failed;
            }
            return Result.Succeeded;
            
        }

        public UIApplication GetUIApplication()
        {
            // Reads the host's non-public UI application field by reflection. If that field
            // doesn't exist, fieldInfo is null and the method returns null; with Application still
            // null, GetValue throws for an instance field.
            FieldInfo fieldInfo = typeof(UIControlledApplication).GetField("m_uiapplication", BindingFlags.NonPublic | BindingFlags.Instance);

            var uiApplication = fieldInfo?.GetValue(Application);

            return uiApplication as Autodesk.Revit.UI.UIApplication;
        }

        public abstract void OnStartup();

        public abstract void OnShutdown();
    }
}
