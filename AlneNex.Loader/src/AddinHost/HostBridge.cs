/*
 * Routes Revit's lifecycle, command and availability calls from the loader assembly into the
 * add-in hosted by IsolatedLoadContext. Startup and shutdown first record the configuration, then
 * resolve the add-in application type and reuse one entry-point instance held in static state.
 * Command runs and availability checks map the stub type to the add-in type with the same full
 * name, create a fresh instance per call and invoke it in the add-in context. Every public path
 * shows the error and rethrows, so Revit still sees the failure. The command paths take no
 * configuration of their own, and ConfigurationSnapshot throws if none was stored before it is
 * read.
 */
using System;
using System.Reflection;
using System.Runtime.Loader;
using System.Collections.Concurrent;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AddinHost;

/// <summary>
/// Bridges a Revit entry assembly and the <see cref="IsolatedLoadContext"/> that hosts the add-in assembly.
/// </summary>
internal static partial class HostBridge
{
    /// <summary>
    /// Throws instead of yielding null, so any read made before _configuration is assigned fails
    /// with InvalidOperationException.
    /// </summary>
    private static AddinConfiguration ConfigurationSnapshot =>
        _configuration ?? throw new InvalidOperationException("The add-in host was not configured before use.");

    /// <summary>
    /// Process-wide static state shared by every call into the bridge. The entry-point instance is
    /// created once and then serves both OnStartup and OnShutdown.
    /// </summary>
    private static AddinConfiguration? _configuration;
    private static IsolatedLoadContext? _addinLoadContext;
    private static Assembly? _addinAssembly;
    private static string? _loaderDirectory;
    private static object? _addinEntryPointInstance;
    private static readonly object LifetimeLock = new();
    /// <summary>
    /// Keys compare ordinally, so type names that differ only in case are separate entries.
    /// </summary>
    private static readonly ConcurrentDictionary<string, Type> CommandTypeCache = new(StringComparer.Ordinal);

    /// <summary>
    /// Revit <c>OnStartup</c> path: resolves the add-in entry type, creates it once, then
    /// <see cref="IExternalApplication.OnStartup(UIControlledApplication)" />.
    /// On failure the error is shown and the exception rethrown.
    /// </summary>
    public static Result OnStartup(AddinConfiguration configuration, UIControlledApplication application)
    {
        // This call sits outside the try block, so a failure here is neither shown nor caught by
        // this method.
        InitializeForConfiguration(configuration);
        try
        {
            var state = new StartupState();
            EnsureAddinLoaded();
            state.AddinType = ResolveApplicationType();
            // The ??= keeps an instance that already exists. AddinType is set on the state before
            // its CreateInstance is handed to RunInAddinContext.
            _addinEntryPointInstance ??= RunInAddinContext<object>(state.AddinType, state.CreateInstance);

            return InvokeApplicationEntryPoint(nameof(IExternalApplication.OnStartup), application);
        }
        catch (Exception exception)
        {
            ShowError(exception);
            throw;
        }
    }

    /// <summary>
    /// Revit <c>OnShutdown</c> path: does nothing when no add-in assembly was loaded, otherwise the same steps as
    /// <see cref="OnStartup" />, then <see cref="IExternalApplication.OnShutdown(UIControlledApplication)" />.
    /// On failure the error is shown and the exception rethrown.
    /// </summary>
    public static Result OnShutdown(AddinConfiguration configuration, UIControlledApplication application)
    {
        InitializeForConfiguration(configuration);
        try
        {
            var state = new ShutdownState();
            // Compares _addinAssembly by reference against the AssemblyLookup.NotFound
            // sentinel. When they match, shutdown returns Succeeded without resolving, creating or
            // calling anything.
            if (ReferenceEquals(_addinAssembly, AssemblyLookup.NotFound))
            {
                return Result.Succeeded;
            }

            state.AddinType = ResolveApplicationType();
            // Creates the entry point only if startup never did, for example when startup failed
            // before creating it. Otherwise OnShutdown runs on the same object that handled
            // OnStartup.
            _addinEntryPointInstance ??= RunInAddinContext<object>(state.AddinType, state.CreateInstance);

            return InvokeApplicationEntryPoint(nameof(IExternalApplication.OnShutdown), application);
        }
        catch (Exception exception)
        {
            ShowError(exception);
            throw;
        }
    }

    /// <summary>
    /// Invokes Revit's <see cref="IExternalCommand.Execute" /> on the add-in type with the same full name as
    /// <paramref name="proxyCommandType" />. The value of <paramref name="message" /> after the call is copied back to the caller.
    /// On failure the error is shown and the exception rethrown.
    /// </summary>
    public static Result ExecuteCommand(
        Type proxyCommandType,
        ExternalCommandData commandData,
        ref string message,
        ElementSet elements)
    {
        try
        {
            var state = new ExecutionState();
            // The add-in is ensured before the argument check. A null proxyCommandType therefore
            // still triggers EnsureAddinLoaded, then fails with ArgumentNullException, which is
            // shown and rethrown like any other error.
            EnsureAddinLoaded();

            ArgumentNullException.ThrowIfNull(proxyCommandType);
            var proxyFullName = proxyCommandType.FullName
                                ?? throw new ArgumentException("Proxy command type must have a FullName.", nameof(proxyCommandType));
            state.AddinType = LoadAddinRevitCommandType(proxyFullName, proxyCommandType);
            // A new add-in command instance is created on every run; nothing here keeps it between
            // executions.
            state.AddinInstance = RunInAddinContext<object>(state.AddinType, state.CreateInstance);

            // Index 1 holds message, matching the order of the Execute parameters: commandData,
            // message, elements.
            state.Arguments = new object[] { commandData, message, elements };

            var result = RunInAddinContext<Result>(state.AddinType, state.InvokeExecute);

            // Copies back whatever sits in slot 1 after the call; null or a non-string becomes an
            // empty string. For example, if the add-in leaves "Wall not found" there, Revit
            // receives that text.
            message = state.Arguments[1] as string ?? string.Empty;
            return result;
        }
        catch (Exception exception)
        {
            ShowError(exception);
            throw;
        }
    }

    /// <summary>
    /// Invokes <c>IsCommandAvailable</c> on the add-in type with the same full name as
    /// <paramref name="proxyAvailabilityType"/>,
    /// using <paramref name="application"/> for the <see cref="UIApplication"/> and
    /// <paramref name="selectedCategories"/> for the <see cref="CategorySet"/> argument.
    /// </summary>
    public static bool IsCommandAvailable(Type proxyAvailabilityType, UIApplication application, CategorySet selectedCategories)
    {
        // Exceptions, including a null proxyAvailabilityType, are shown and rethrown rather than
        // turned into false.
        var state = new AvailabilityState();
        state.UiApplication = application;
        state.SelectedCategories = selectedCategories;
        try
        {
            EnsureAddinLoaded();

            ArgumentNullException.ThrowIfNull(proxyAvailabilityType);
            var proxyFullName = proxyAvailabilityType.FullName
                                ?? throw new ArgumentException(
                                    "Proxy availability type must have a FullName.",
                                    nameof(proxyAvailabilityType));
            state.AddinType = LoadAddinRevitCommandType(proxyFullName, proxyAvailabilityType);
            state.AddinInstance = RunInAddinContext<object>(state.AddinType, state.CreateInstance);

            // The add-in's answer is returned unchanged, and a fresh instance is queried on every
            // check.
            return RunInAddinContext<bool>(state.AddinType, state.InvokeIsCommandAvailable);
        }
        catch (Exception exception)
        {
            ShowError(exception);
            throw;
        }
    }

    private sealed partial class AvailabilityState
    {
        public UIApplication UiApplication;
        public CategorySet SelectedCategories;
        public Type AddinType;
        public object AddinInstance;
    }

    private sealed partial class StartupState
    {
        public Type AddinType;
    }

    private sealed partial class ShutdownState
    {
        public Type AddinType;
    }

    private sealed partial class ExecutionState
    {
        public Type AddinType;
        public object AddinInstance;
        public object[] Arguments;
    }
}
