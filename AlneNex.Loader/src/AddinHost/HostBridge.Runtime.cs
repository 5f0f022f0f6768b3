using System.Reflection;
using System.Runtime.Loader;
using Autodesk.Revit.UI;

namespace AddinHost;

internal static partial class HostBridge
{
    private static void InitializeForConfiguration(AddinConfiguration configuration)
    {
        ArgumentNullException.ThrowIfNull(configuration);
        lock (LifetimeLock)
        {
            if (_configuration is not null && !_configuration.IsEquivalentTo(configuration))
            {
                throw new InvalidOperationException("The add-in host is already configured for another add-in.");
            }

            _configuration ??= configuration;
            _loaderDirectory ??= Path.GetDirectoryName(typeof(HostBridge).Assembly.Location) ?? AppContext.BaseDirectory;
        }
    }

    /// <summary>
    /// Loads the add-in assembly from the isolated dependencies folder beside the loader, once.
    /// </summary>
    private static void EnsureAddinLoaded()
    {
        lock (LifetimeLock)
        {
            if (!ReferenceEquals(_addinAssembly, AssemblyLookup.NotFound))
            {
                return;
            }

            var configuration = ConfigurationSnapshot;
            var isolatedRoot = Path.Combine(_loaderDirectory!, configuration.IsolatedDependenciesFolderName);
            var addinAssemblyPath = Path.Combine(isolatedRoot, configuration.AddinAssemblyFileName);
            if (!File.Exists(addinAssemblyPath))
            {
                throw new FileNotFoundException("The add-in assembly was not found.", addinAssemblyPath);
            }

            _addinLoadContext ??= new IsolatedLoadContext(configuration.LoadContextName, addinAssemblyPath, isolatedRoot);
            _addinAssembly = _addinLoadContext.LoadFromAssemblyPath(addinAssemblyPath);
        }
    }

    private static Type ResolveApplicationType()
    {
        return _addinAssembly!.GetType(ConfigurationSnapshot.IsolatedApplicationFullClassName, throwOnError: true, ignoreCase: false)!;
    }

    /// <summary>
    /// Maps a loader stub to the add-in type with the same full name.
    /// </summary>
    private static Type LoadAddinRevitCommandType(string proxyFullName, Type proxyType)
    {
        return CommandTypeCache.GetOrAdd(proxyFullName, name =>
            _addinAssembly!.GetType(name, throwOnError: false, ignoreCase: false)
            ?? throw new TypeLoadException("The add-in holds no type '" + name + "' for " + proxyType.Assembly.GetName().Name + "."));
    }

    /// <summary>
    /// Runs <paramref name="action"/> with the add-in's load context as the contextual reflection context.
    /// </summary>
    private static T RunInAddinContext<T>(Type addinType, Func<T> action)
    {
        var context = AssemblyLoadContext.GetLoadContext(addinType.Assembly) ?? _addinLoadContext;
        using (context?.EnterContextualReflection())
        {
            try
            {
                return action();
            }
            catch (TargetInvocationException exception)
            {
                ExceptionHelpers.RethrowUnwrapped(exception);
                throw;
            }
        }
    }

    private static Result InvokeApplicationEntryPoint(string methodName, UIControlledApplication application)
    {
        var instance = _addinEntryPointInstance!;
        var method = instance.GetType().GetMethod(methodName, new[] { typeof(UIControlledApplication) })
                     ?? throw new MissingMethodException(instance.GetType().FullName, methodName);
        return RunInAddinContext(instance.GetType(), () => (Result)method.Invoke(instance, new object[] { application })!);
    }

    private static void ShowError(Exception exception)
    {
        var error = ExceptionHelpers.Unwrap(exception);
        TaskDialog.Show(_configuration?.PluginName ?? "Add-in", error.Message + Environment.NewLine + error);
    }

    private sealed partial class StartupState
    {
        public object CreateInstance() => Activator.CreateInstance(AddinType)!;
    }

    private sealed partial class ShutdownState
    {
        public object CreateInstance() => Activator.CreateInstance(AddinType)!;
    }

    private sealed partial class ExecutionState
    {
        public object CreateInstance() => Activator.CreateInstance(AddinType)!;

        public Result InvokeExecute() =>
            (Result)typeof(IExternalCommand).GetMethod(nameof(IExternalCommand.Execute))!.Invoke(AddinInstance, Arguments)!;
    }

    private sealed partial class AvailabilityState
    {
        public object CreateInstance() => Activator.CreateInstance(AddinType)!;

        public bool InvokeIsCommandAvailable() =>
            (bool)AddinType.GetMethod(nameof(IExternalCommandAvailability.IsCommandAvailable))!
                .Invoke(AddinInstance, new object[] { UiApplication, SelectedCategories })!;
    }
}
