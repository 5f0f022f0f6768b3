using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Language;
using AlneNex.Licensing.UI;
using AlneNex.Licensing.UI.Services;
using AlneNex.Licensing.UI.ViewModels;
using AlneNex.Licensing.UI.Views.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace AlneNex.Licensing
{
    public static class Startup
    {
        // Used by plugins
        private static readonly ConcurrentDictionary<string, Lazy<IServiceProvider>> _pluginServiceProviders = new ConcurrentDictionary<string, Lazy<IServiceProvider>>();

        // Helper method to set window properties consistently
        private static void ConfigureWindowInternal(IServiceProvider serviceProvider, object ownerWindow)
        {
            var window = (Window)serviceProvider.GetRequiredService<ILoginWindow>();
            var mainViewModel = serviceProvider.GetRequiredService<IMainViewModel>();
            mainViewModel.UpdateShowLoginMessage(ownerWindow);

            window.DataContext = mainViewModel;

            var result = window.ShowDialog();
        }

        public static void InitializeLoginWindow(IServiceProvider serviceProvider)
        {
            var mainViewModel = serviceProvider.GetRequiredService<IMainViewModel>();

            ConfigureWindowInternal(serviceProvider, mainViewModel.LoginMenuItem);
        }

        public static void InitializeLogOutWindow(IServiceProvider serviceProvider)
        {
            var mainViewModel = serviceProvider.GetRequiredService<IMainViewModel>();

            ConfigureWindowInternal(serviceProvider, mainViewModel.LogOutMenuItem);
        }

        public static void InitializeTrialWindow(IServiceProvider serviceProvider)
        {
            var mainViewModel = serviceProvider.GetRequiredService<IMainViewModel>();

            ConfigureWindowInternal(serviceProvider, mainViewModel.TrialMenuItem);
        }

        public static IServiceProvider BuildServiceProvider(IServiceCollection services)
        {
            var serviceProvider = services.BuildServiceProvider();
            var licenseManager = serviceProvider.GetService<ILicenseManager>();

            try
            {
                // Initialize the license system properly
                var license = licenseManager.GetLicense();
            }
            catch (Exception ex)
            {
                // Don't throw - let the app start and show appropriate message
            }

            return serviceProvider;
        }

        /// <summary>
        /// Initializes the services for the target license.
        /// </summary>
        public static IServiceCollection ConfigureServices()
        {
            var services = new ServiceCollection();

            // Register license management services
            services.AddImplementingClasses(new[] { typeof(Startup).Assembly }, ServiceLifetime.Singleton);

            // Register ILicenseManager
            services.AddSingleton<ILicenseManager>(provider =>
                new LicenseManager(
                    provider.GetRequiredService<Configuration>(),
                    provider.GetRequiredService<ILicense>(),
                    provider.GetRequiredService<ILicenseService>(),
                provider.GetRequiredService<ILoggerService>()
                ));

            return services;
        }

        public static void RegisterLoginWindow(IServiceCollection services, string resourcePath)
        {
            services.AddTransient<ILoginWindow>(provider => new DefaultWindow(provider.GetRequiredService<IMessenger>(), new System.Windows.ResourceDictionary() { Source = new Uri(resourcePath) }));
        }

        /// <summary>
        /// Adds services to the collection
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="assemblies">The assemblies.</param>
        /// <param name="lifetime">The lifetime.</param>
        /// <returns>Collection of services.</returns>
        public static IServiceCollection AddImplementingClasses(this IServiceCollection services,
            IEnumerable<Assembly> assemblies, ServiceLifetime lifetime)
        {
            foreach (var assembly in assemblies)
            {
                foreach (var type in LoadableTypes(assembly)
                             .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericType)
                             .Where(t => t.GetInterfaces().Any()))
                {
                    foreach (var service in type.GetInterfaces())
                    {
                        services.Add(new ServiceDescriptor(service, type, lifetime));
                    }
                }
            }

            return services;
        }

        /// <summary>
        /// The assembly's types; where the desktop (WPF) runtime is missing, the windows and
        /// controls can't load and only the other types are given.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// Initialize the licensing system with product information
        /// Call this method from your host application's main initialization
        /// </summary>
        /// <typeparam name="TLoginWindow">Logon window.</typeparam>
        /// <param name="productName">Name of the product.</param>
        /// <param name="productCode">Code of the product.</param>
        /// <param name="productVersion">Version of the product.</param>
        /// <param name="revitVersion">Revit version.</param>
        /// <param name="showError">Show errors.</param>
        /// <param name="loggerService">Logger service.</param>
        /// <param name="onShowErrorDialog">Event is triggered when the error shows.</param>
        /// <param name="userHostName">user host name.</param>
        /// <param name="userHostId">user host Id.</param>
        /// <param name="languageCode">current language.</param>
        /// <param name="mainProductName">Name of the main product.</param>
        public static void Initialize<TLoginWindow>(string productName, string productCode, string productVersion,
            string revitVersion, bool showError = true,
            ILoggerService loggerService = null, Action<Exception> onShowErrorDialog = null,
            string userHostName = null, string userHostId = null,
            string languageCode = null,
            string mainProductName = null) where TLoginWindow : class, ILoginWindow, new()
        {
            try
            {
                var lazyProvider =
                    _pluginServiceProviders.GetOrAdd(productName,
                        _ => new Lazy<IServiceProvider>(() =>
                        {
                            LocalizationProvider.InitOnce(languageCode);

                            // Create new service collection
                            var services = ConfigureServices<TLoginWindow>(loggerService);

                            // Create configuration for this plugin
                            var configuration = new Configuration(productName, productCode);
                            configuration.ProductVersion = productVersion;
                            configuration.RevitVersion = revitVersion;
                            configuration.UserHostName = userHostName;
                            configuration.UserHostId = userHostId;

                            if (!string.IsNullOrWhiteSpace(mainProductName))
                            {
                                configuration.MainProductName = mainProductName;
                            }

                            // Register configuration
                            services.AddSingleton(configuration);

                            // Build and return service provider
                            return services.BuildServiceProvider();
                        }, LazyThreadSafetyMode.ExecutionAndPublication));

                // Trigger the Lazy initialization
                var serviceProvider = lazyProvider.Value;
            }
            catch (Exception ex)
            {
                _pluginServiceProviders.TryRemove(productName, out var provider);

                if (loggerService != null)
                {
                    GeneralLogger.LogException(loggerService, ex);
                }
                else
                {
                    GeneralLogger.LogException(typeof(Startup), ex);
                }

                if (showError && onShowErrorDialog != null)
                {
                    onShowErrorDialog(ex);
                }
            }
        }

        /// <summary>
        /// Gets the service provider for a specific plugin
        /// </summary>
        public static IServiceProvider GetPluginServiceProvider(string pluginName)
        {
            if (_pluginServiceProviders.TryGetValue(pluginName, out var lazyProvider))
            {
                return lazyProvider.Value;
            }

            throw new InvalidOperationException($"The service provider for plugin '{pluginName}' has not been initialized.");
        }

        /// <summary>
        /// Initializes the services for the target license.
        /// </summary>
        public static IServiceCollection ConfigureServices<TLoginWindow>(ILoggerService loggerService = null) where TLoginWindow : class, ILoginWindow, new()
        {
            var services = new ServiceCollection();

            // Register license management services
            services.AddImplementingClasses(new[] { typeof(Startup).Assembly }, ServiceLifetime.Singleton);

            // Register ILicenseManager
            services.AddSingleton<ILicenseManager>(provider =>
                new LicenseManager(
                    provider.GetRequiredService<Configuration>(),
                    provider.GetRequiredService<ILicense>(),
                    provider.GetRequiredService<ILicenseService>(),
                provider.GetRequiredService<ILoggerService>()
                ));

            // Register the specified login window
            services.AddTransient<ILoginWindow, TLoginWindow>();

            if (loggerService != null)
            {
                services.AddSingleton(loggerService);
            }

            return services;
        }
    }
}
