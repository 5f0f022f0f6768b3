/*
 * Defines the common base window that plugin windows derive from, with title-bar and help-menu
 * text and visibility settings held as dependency properties that have localized defaults. The
 * constructor wires up Escape handling, loading, closing, unhandled dispatcher errors and a static
 * licence event. The real setup happens on Loaded: it reads plugin details from a located service,
 * picks a logger, builds the component, attaches modeless windows to the host handle and applies
 * the licence state. Licence changes reach every open window through the static
 * LicenseStatusUpdater event, which each window joins when built and leaves when closed. Errors go
 * to this window's logger and to the service logger.
 */
using AlneNex.One.Commons.AppManagement;
using AlneNex.One.Commons.CommonEvents.SignInEvent;
using AlneNex.One.Commons.CommonEvents.SignOutEvent;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.HWND;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.UIUtils.Theming;
using AlneNex.One.Commons.Utils;
using AlneNex.One.Commons.Utils.CommonUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace AlneNex.One.Commons.WindowControl
{
    /// <summary>
    /// Represents base view window for Revit plugin UI with pre-defined behaviors.
    /// This class must be inherited when developing new Revit plugin main window.
    /// </summary>
    public partial class AlneNexWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for ButtonState, written only through the property setter, so the menu
        /// visibilities are reapplied on every assignment, even when the value is unchanged.
        /// </summary>
        private ButtonStates buttonState;

        /// <summary>
        /// Parameterless callback: subscribers read the licence state themselves, so the event
        /// carries no data about what changed.
        /// </summary>
        public delegate
        void
        LicenseStatusUpdaterDelegate();

		/// <summary>
		/// Static, so one raise reaches every window that has been constructed and not yet closed;
		/// the event keeps a reference to each such window until its Closed handler removes it.
		/// </summary>
		public static event LicenseStatusUpdaterDelegate LicenseStatusUpdater;

		/// <summary>
		/// Recomputes this window's licence display: the boolean from IsLicenseValid sets the title
		/// suffix and, when unauthorized actions exist, three button visibilities; the same boolean
		/// is then passed to the ApplyLicense hook.
		/// </summary>
		private void InvokeActivePluginLicense() {
			var active = this.IsLicenseValid();
			// When LibAppManager.IsUnauthorizedActionsExist is false, the three visibilities keep
			// their current values, whether defaults or values a subclass set; only the title and
			// ApplyLicense still follow the licence.
			if (LibAppManager.IsUnauthorizedActionsExist) {
				// A valid licence collapses the update and unlock buttons and shows the account
				// button; an invalid one flips all three.
				HideUpdate = active ? Visibility.Collapsed : Visibility.Visible;
				HideAccountButton = active ? Visibility.Visible : Visibility.Collapsed;
				HideUnlockPremiumButton = active ? Visibility.Collapsed : Visibility.Visible;
			}
			// With PluginName "Planner" and an invalid licence, the title becomes "Planner ("
			// followed by Localizer.HasExpired and ")". This overwrites any title set earlier
			// through SetTitle or SetValues.
			Title = active ? PluginName : $"{PluginName} ({Localizer.HasExpired})";
			// Called last, so an override sees the title and visibilities already updated.
			ApplyLicense(active);
		}

		/// <summary>
		/// Handlers run synchronously on the caller's thread and set dependency properties, which
		/// WPF allows only on the window's own dispatcher thread, so call this from the UI thread.
		/// </summary>
		public static void InvokeLicenseStatusUpdater() {
			// Copying the delegate to a local first means a window that unsubscribes between the
			// null check and the call cannot leave a null delegate to invoke.
			var licenseStatusUpdater = LicenseStatusUpdater;
			if (licenseStatusUpdater == null) {
				return;
			}
			licenseStatusUpdater();
		}

		/// <summary>
		/// Add License Status Notifier to the LibraryManager LicenseHandler event
		/// and InvokeActivePluginLicense method to notify all plugin license
		/// whenever License SignIn or SingOut has occurred
		/// </summary>
		public AlneNexWindow()
        {
            // Subscribing Key Event to PreviewKeyDown handler
            PreviewKeyDown += CloseOnEscapeEvent;
            //Subscribing Window Loaded event to handler
            Loaded += OnWindow_Loaded;
            // Closed is the only place this window leaves the static licence event it joins a few
            // lines below; without it, a closed window would keep receiving licence updates and
            // stay referenced by the event.
            Closed += OnWindow_Closed;

			// Handle dispatcher exception
			Dispatcher.UnhandledException += Dispatcher_UnhandledException;

			// Subscribe to LicenseStatusNotifier event
			LicenseStatusUpdater += InvokeActivePluginLicense;
        }

        /// <summary>
        /// If Window is closed --> remove license handler
        /// </summary>
        private void OnWindow_Closed(object sender, EventArgs e)
        {
            // Removal uses the same instance method group, so it removes exactly the delegate this
            // window added in its constructor.
            LicenseStatusUpdater -= InvokeActivePluginLicense;
        }

        /// <summary>
        /// Hook for derived windows, called at the end of each licence refresh with the same
        /// boolean that set the title; the base does nothing.
        /// </summary>
        protected virtual void ApplyLicense(bool isLicenseValid) { }

        /// <summary>
        /// Logger instance gives message to Nlog
        /// </summary>
        public ICustomLogger LoggerInstance { get; set; }
        /// <summary>
        /// Plugin name is title of the plugin
        /// </summary>
        public string PluginName { get; set; }
        /// <summary>
        /// Plugin Version is version of the plugin
        /// </summary>
        public string PluginVersion { get; set; }
        /// <summary>
        /// Enable escape for window, default=false.
        /// </summary>
        public bool CloseOnEscape { get; set; } = false;

		/// <summary>
		/// Registered with AlneNexWindow as owner, so derived windows inherit the property; despite
		/// the Hide prefix, the value is a Visibility rather than a bool and defaults to Visible.
		/// </summary>
		public static readonly DependencyProperty HideLogoProperty = DependencyProperty.Register(nameof(HideLogo), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Visible));

		/// <summary>
		/// Set True(default) to hide Logo on top left corner of the window
		/// </summary>
		public Visibility HideLogo {
			// The CLR wrapper only forwards to GetValue and SetValue; bindings and styles set the
			// dependency property directly and bypass it, so logic added here would not run for
			// them.
			get { return (Visibility)GetValue(HideLogoProperty); }
			set { SetValue(HideLogoProperty, value); }
		}


		/// <summary>
		/// Defaults to Collapsed, unlike HideLogo, and nothing in this class changes it, so a
		/// derived window must set Visible itself.
		/// </summary>
		public static readonly DependencyProperty HidePremiumIconProperty = DependencyProperty.Register(nameof(HidePremiumIcon), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// Set False(default) to show Premium Icon next to Plugin Name that belongs to Full Licensed Plugin UI
		/// </summary>
		public Visibility HidePremiumIcon {
			get { return (Visibility)GetValue(HidePremiumIconProperty); }
			set { SetValue(HidePremiumIconProperty, value); }
		}


		/// <summary>
		/// As with the other Hide properties, the name does not invert the value: the setting is
		/// the Visibility itself, Visible by default.
		/// </summary>
		public static readonly DependencyProperty HideMinimizeButtonProperty = DependencyProperty.Register(nameof(HideMinimizeButton), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Visible));

		/// <summary>
		/// Set True(default) to hide Title bar Minimize Button
		/// </summary>
		public Visibility HideMinimizeButton {
			get { return (Visibility)GetValue(HideMinimizeButtonProperty); }
			set { SetValue(HideMinimizeButtonProperty, value); }
		}


		public static readonly DependencyProperty HideMaximizeButtonProperty = DependencyProperty.Register(nameof(HideMaximizeButton), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Visible));

		/// <summary>
		/// Set True(default) to hide Title bar Maximize Button
		/// </summary>
		public Visibility HideMaximizeButton {
			get { return (Visibility)GetValue(HideMaximizeButtonProperty); }
			set { SetValue(HideMaximizeButtonProperty, value); }
		}

		/// <summary>
		/// This dependency property determines if the 'Help' button in the title bar should be hidden. 
		/// Default value is <see cref="Visibility.Visible"/>, which means the help button will be displayed.
		/// </summary>
		public static readonly DependencyProperty HideHelpButtonProperty = DependencyProperty.Register(nameof(HideHelpButton), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Visible));

		/// <summary>
		/// This property determines if the 'Help' button in the title bar should be hidden.
		/// Default value is <see cref="Visibility.Visible"/>, meaning the help button is displayed.
		/// </summary>
		public Visibility HideHelpButton {
			get { return (Visibility)GetValue(HideHelpButtonProperty); }
			set { SetValue(HideHelpButtonProperty, value); }
		}


		/// <summary>
		/// The default comes from Localizer.FeedbackMenu, read once when this static field is
		/// initialised, so every window starts with the text current at that moment and later
		/// Localizer changes do not reach the default.
		/// </summary>
		public static readonly DependencyProperty FeedbackTextProperty = DependencyProperty.Register(nameof(FeedbackText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.FeedbackMenu));

		/// <summary>
		/// Sets Title for Feedback Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "Feedback"
		/// </summary>
		public string FeedbackText {
			get { return (string)GetValue(FeedbackTextProperty); }
			set { SetValue(FeedbackTextProperty, value); }
		}


		/// <summary>
		/// The default text is read from Localizer.WeLovePowerPoint at registration, in the same
		/// way as the other menu strings.
		/// </summary>
		public static readonly DependencyProperty CustomSoftwareTextProperty = DependencyProperty.Register(nameof(CustomSoftwareText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.WeLovePowerPoint));

		/// <summary>
		/// Sets Title for Feedback Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "We Love POWER-POINT!"
		/// </summary>
		public string CustomSoftwareText {
			get { return (string)GetValue(CustomSoftwareTextProperty); }
			set { SetValue(CustomSoftwareTextProperty, value); }
		}


		/// <summary>
		/// The help-menu strings are plain string dependency properties with no validation; any
		/// value, including null or empty, is stored as given.
		/// </summary>
		public static readonly DependencyProperty HelpMenuTextProperty = DependencyProperty.Register(nameof(HelpMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.Help));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "Help"
		/// </summary>
		public string HelpMenuText {
			get { return (string)GetValue(HelpMenuTextProperty); }
			set { SetValue(HelpMenuTextProperty, value); }
		}


		/// <summary>
		/// Each help-menu item has a pair: a ...MenuText header and a ...DescText line, both
		/// registered with localized defaults in the same way.
		/// </summary>
		public static readonly DependencyProperty HelpDescTextProperty = DependencyProperty.Register(nameof(HelpDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.HelpDescription));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "How can we help you?"
		/// </summary>
		public string HelpDescText {
			get { return (string)GetValue(HelpDescTextProperty); }
			set { SetValue(HelpDescTextProperty, value); }
		}


		public static readonly DependencyProperty TutorialsMenuTextProperty = DependencyProperty.Register(nameof(TutorialsMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.Tutorials));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "Tutorials"
		/// </summary>
		public string TutorialsMenuText {
			get { return (string)GetValue(TutorialsMenuTextProperty); }
			set { SetValue(TutorialsMenuTextProperty, value); }
		}


		public static readonly DependencyProperty TutorialDescTextProperty = DependencyProperty.Register(nameof(TutorialDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.TutorialsDescription));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "Learn how to use the Plugin."
		/// </summary>
		public string TutorialDescText {
			get { return (string)GetValue(TutorialDescTextProperty); }
			set { SetValue(TutorialDescTextProperty, value); }
		}


		public static readonly DependencyProperty SthNewMenuTextProperty = DependencyProperty.Register(nameof(SthNewMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.SomethingNew));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "Something New?"
		/// </summary>
		public string SthNewMenuText {
			get { return (string)GetValue(SthNewMenuTextProperty); }
			set { SetValue(SthNewMenuTextProperty, value); }
		}


		public static readonly DependencyProperty SthNewDescTextProperty = DependencyProperty.Register(nameof(SthNewDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.SomethingNewDescription));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "What are you expecting next?"
		/// </summary>
		public string SthNewDescText {
			get { return (string)GetValue(SthNewDescTextProperty); }
			set { SetValue(SthNewDescTextProperty, value); }
		}


		public static readonly DependencyProperty FeedbackDescTextProperty = DependencyProperty.Register(nameof(FeedbackDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.FeedbackDescription));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "You want us to hear you!"
		/// </summary>
		public string FeedbackDescText {
			get { return (string)GetValue(FeedbackDescTextProperty); }
			set { SetValue(FeedbackDescTextProperty, value); }
		}


		/// <summary>
		/// The Sponsor pair takes its defaults from Localizer.Support and
		/// Localizer.SupportDescription.
		/// </summary>
		public static readonly DependencyProperty SponsorMenuTextProperty = DependencyProperty.Register(nameof(SponsorMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.Support));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List.
		/// </summary>
		public string SponsorMenuText {
			get { return (string)GetValue(SponsorMenuTextProperty); }
			set { SetValue(SponsorMenuTextProperty, value); }
		}


		public static readonly DependencyProperty SponsorDescTextProperty = DependencyProperty.Register(nameof(SponsorDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.SupportDescription));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "We Value you, your comments, suggestions and reviews!".
		/// </summary>
		public string SponsorDescText {
			get { return (string)GetValue(SponsorDescTextProperty); }
			set { SetValue(SponsorDescTextProperty, value); }
		}


		public static readonly DependencyProperty CustomDevMenuTextProperty = DependencyProperty.Register(nameof(CustomDevMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.CustomDevelopment));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List.
		/// </summary>
		public string CustomDevMenuText {
			get { return (string)GetValue(CustomDevMenuTextProperty); }
			set { SetValue(CustomDevMenuTextProperty, value); }
		}


		public static readonly DependencyProperty CustomDevDescTextProperty = DependencyProperty.Register(nameof(CustomDevDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.CustomDevelopmentDescription));

		/// <summary>
		/// Sets Title for Help Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List.
		/// </summary>
		public string CustomDevDescText {
			get { return (string)GetValue(CustomDevDescTextProperty); }
			set { SetValue(CustomDevDescTextProperty, value); }
		}


		public static readonly DependencyProperty AboutMenuTextProperty = DependencyProperty.Register(nameof(AboutMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.About));

		/// <summary>
		/// Sets Title for About Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "About"
		/// </summary>
		public string AboutMenuText {
			get { return (string)GetValue(AboutMenuTextProperty); }
			set { SetValue(AboutMenuTextProperty, value); }
		}


		public static readonly DependencyProperty AboutDescTextProperty = DependencyProperty.Register(nameof(AboutDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.AboutDescription));

		/// <summary>
		/// Sets Title for About Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "Find out more about the Plugin Version and compatibility details".
		/// </summary>
		public string AboutDescText {
			get { return (string)GetValue(AboutDescTextProperty); }
			set { SetValue(AboutDescTextProperty, value); }
		}


		/// <summary>
		/// SignInMenuText defaults to Localizer.Account rather than a sign-in string, so the header
		/// reads as the account entry unless it is overridden.
		/// </summary>
		public static readonly DependencyProperty SignInMenuTextProperty = DependencyProperty.Register(nameof(SignInMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.Account));

		/// <summary>
		/// Sets Title for Sign-In Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "Account"
		/// </summary>
		public string SignInMenuText {
			get { return (string)GetValue(SignInMenuTextProperty); }
			set { SetValue(SignInMenuTextProperty, value); }
		}


		public static readonly DependencyProperty SignOutMenuTextProperty = DependencyProperty.Register(nameof(SignOutMenuText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.LogOut));

		/// <summary>
		/// Sets Title for Sign-Out Menu Item in the Plugin Help Menu. This is Header for Menu item
		/// that is displayed on the Menu List. Default value is "Log-Out"
		/// </summary>
		public string SignOutMenuText {
			get { return (string)GetValue(SignOutMenuTextProperty); }
			set { SetValue(SignOutMenuTextProperty, value); }
		}

		/// <summary>
		///  Sets Title for Sign-In Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "Sign-in for Powerful Features".
		/// </summary>
		public static readonly DependencyProperty SignInDescTextProperty = DependencyProperty.Register(nameof(SignInDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.SignInDescription));

		/// <summary>
		/// Sets Title for Sign-In Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "Sign-in for Powerful Features".
		/// </summary>
		public string SignInDescText {
			get { return (string)GetValue(SignInDescTextProperty); }
			set { SetValue(SignInDescTextProperty, value); }
		}

		/// <summary>
		/// Sets Title for Sign-In Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "Sign-out to Login as different User".
		/// </summary>

		public static readonly DependencyProperty SignOutDescTextProperty = DependencyProperty.Register(nameof(SignOutDescText), typeof(string), typeof(AlneNexWindow), new PropertyMetadata(Localizer.SignOutDescription));

		/// <summary>
		/// Sets Title for Sign-In Menu Item in the Plugin Help Menu. This Header is displayed on the title bar when the mouse is hovering
		/// the menu item on the Menu List. Default value is "Sign-out to Login as different User".
		/// </summary>
		public string SignOutDescText {
			get { return (string)GetValue(SignOutDescTextProperty); }
			set { SetValue(SignOutDescTextProperty, value); }
		}

		/// <summary>
		/// This dependency property determines if the 'Account' button in the help menu should be hidden. 
		/// Default value is <see cref="Visibility.Collapsed"/>, which means the Account button will be removed from menu items.
		/// </summary>
		public static readonly DependencyProperty HideAccountButtonProperty = DependencyProperty.Register(nameof(HideAccountButton), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// This property determines if the 'Account Button' in the help menu should be hidden.
		/// Default value is <see cref="Visibility.Collapsed"/>, which means the Account button will not be displayed
		/// on the help menu. Setting this property to <see cref="Visibility.Visible"/> will visibile the Account button.
		/// </summary>
		public Visibility HideAccountButton {
			// Besides callers, InvokeActivePluginLicense writes this when unauthorized actions
			// exist, so a value set by hand can be replaced on the next licence refresh.
			get { return (Visibility)GetValue(HideAccountButtonProperty); }
			set { SetValue(HideAccountButtonProperty, value); }
		}

		/// <summary>
		/// This dependency property determines if the 'Sign-In' button in the help menu should be hidden. 
		/// <see cref="Visibility.Visible"/> will display the Sign-In Button. Default value is <see cref="Visibility.Collapsed"/>, which means the Sign-In button will not be displayed.
		/// </summary>
		public static readonly DependencyProperty HideSignInButtonProperty = DependencyProperty.Register(nameof(HideSignInButton), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// This property determines if the 'Sign-In' button in the help menu should be hidden.
		/// Default value is <see cref="Visibility.Collapsed"/>, which means the Sign-In button will not be visible
		/// on the plugin help menu. Setting this property to <see cref="Visibility.Visible"/> will visibile the Sign-In button.
		/// </summary>
		public Visibility HideSignInButton {
			// The licence refresh never touches this; it keeps whatever a caller sets.
			get { return (Visibility)GetValue(HideSignInButtonProperty); }
			set { SetValue(HideSignInButtonProperty, value); }
		}


		public static readonly DependencyProperty HideSignOutButtonProperty = DependencyProperty.Register(nameof(HideSignOutButton), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// Set Visible to display 'Sign-out Button' on the Help Menu. Default: Visibility.Collapsed
		/// </summary>
		public Visibility HideSignOutButton {
			// Like HideSignInButton, this is left alone by the licence refresh.
			get { return (Visibility)GetValue(HideSignOutButtonProperty); }
			set { SetValue(HideSignOutButtonProperty, value); }
		}


		public static readonly DependencyProperty HideUnlockPremiumButtonProperty = DependencyProperty.Register(nameof(HideUnlockPremiumButton), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// This property determines if the 'Unlock Premium Features' button in the help menu should be hidden.
		/// Default value is <see cref="Visibility.Collapsed"/>, which means the Unlock Premium Features button will not be visible
		/// on the plugin help menu. Setting this property to <see cref="Visibility.Visible"/> will visibile the Unlock Premium Features button.
		/// </summary>
		public Visibility HideUnlockPremiumButton {
			// Overwritten by InvokeActivePluginLicense when unauthorized actions exist: Collapsed
			// for a valid licence, Visible otherwise.
			get { return (Visibility)GetValue(HideUnlockPremiumButtonProperty); }
			set { SetValue(HideUnlockPremiumButtonProperty, value); }
		}


		public static readonly DependencyProperty HideUpdateProperty = DependencyProperty.Register(nameof(HideUpdate), typeof(Visibility), typeof(AlneNexWindow), new PropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// Sets Button Visibility on the Footer section of the Window. The button navigates the user to Update page of the plugin.
		/// Set Visibility Visible to show the button. Default: Visibility.Collapsed
		/// </summary>
		public Visibility HideUpdate {
			// Also written by the licence refresh when unauthorized actions exist, with the same
			// rule as HideUnlockPremiumButton.
			get { return (Visibility)GetValue(HideUpdateProperty); }
			set { SetValue(HideUpdateProperty, value); }
		}


		/// <summary>
		/// Sets windows parent to Autodesk Revit Main Window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs in this order: plugin details from the IWindow service, logger choice,
            // InitializeComponent, host parenting for modeless windows, licence refresh, then the
            // nation selector. An exception at any step skips the rest and is only logged.
            try
            {
                // When the lookup returns null, the block is skipped and PluginName, PluginVersion
                // and Icon keep the values set before loading.
                var window = GeneralFunction.Container.GetService<IWindow>(false);
                if (window != null)
                {
                    // These overwrite any PluginName and PluginVersion set through SetValues or
                    // SetTitle before the window loaded.
                    this.PluginName = window.Name;
                    this.PluginVersion = window.GetVersion;

					// An icon assigned before loading wins over the service's icon.
					if (this.Icon == null)
						this.Icon = window.Icon;
				}
				// Sets the shared static logger on LibAppManager, so the most recently loaded
				// window decides it for all code that reads it; this window's own LoggerInstance
				// is preferred over the located service.
				LibAppManager.LoggerInstance = this.LoggerInstance ?? GeneralFunction.Container.GetService<ICustomLogger>(false);
				// InitializeComponent runs here rather than in the constructor, so named elements
				// used elsewhere in this class, such as FeedbackMenu in OnButtonStateChanged,
				// should be reached only after Loaded.
				InitializeComponent();
                // ShowDialog sets IsDialog before showing, so modal windows skip this; modeless
                // windows are given the host handle as parent through HWndInterop.SetAsParent.
                if (!IsDialog)
                {
                    HWndInterop.SetAsParent(this, HWndHandlerProvider.GetHandle());
                }

                // Sets the initial licence display, since the static event reaches this window
                // only when someone raises it.
                InvokeActivePluginLicense();
                // The nation selector is collapsed when the current UI application reports no
                // countries; otherwise its visibility is left unchanged.
                if (!RevitService.CurrentUIApplication.IsCountriesAvailable())
                {
                    NationSelector.SetVisibility(this, Visibility.Collapsed);
                }
            }
            catch (Exception ex)
            {
                // Failures during loading are swallowed after logging, so the window still shows
                // with whatever setup completed before the exception.
                GeneralFunction.Container.GetService<ICustomLogger>(false).LogError(ex);
            }
        }

        /// <summary>
        /// Adds Window-Close Escape key command
        /// </summary>
        private void CloseOnEscapeEvent(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown tunnels from the window down, so Escape closes the window even while
            // a child control has focus. The key is not marked handled, and when CloseOnEscape is
            // false (the default) every key passes through untouched.
            if (CloseOnEscape)
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Set visibility of Buttons according to <see cref="ButtonStates"/> value
        /// </summary>
        private void OnButtonStateChanged()
        {
            // ImageAndClose collapses the feedback, help and language menus and keeps the image
            // button; CloseOnly collapses the image button too. Any other state changes nothing,
            // and neither branch sets anything back to Visible, so moving from CloseOnly to
            // another state does not restore the hidden menus.
            if (ButtonState == ButtonStates.ImageAndClose)
            {
                FeedbackMenu.Visibility = Visibility.Collapsed;
                HelpMenu.Visibility = Visibility.Collapsed;
                LanguageMenu.Visibility = Visibility.Collapsed;
            }
            else if (ButtonState == ButtonStates.CloseOnly)
            {
                ImageButton.Visibility = Visibility.Collapsed;
                FeedbackMenu.Visibility = Visibility.Collapsed;
                HelpMenu.Visibility = Visibility.Collapsed;
                LanguageMenu.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Current button state representing all buttons with states. Default: ImageAndClose. 
        /// </summary>
        public ButtonStates ButtonState { get => buttonState; set { buttonState = value; OnButtonStateChanged(); } }

        /// <summary>
        /// Sets if this instance of View is dialog. Default false
        /// </summary>
        public bool IsDialog { get; set; }

        /// <summary>
        /// Sets Parent Window of current windows instance
        /// </summary> 
        /// <param name="window">Parent window object</param>
        public void SetParentWindow(DependencyObject window)
        {
            // Finds the window that contains the given object, makes it the owner and centres on
            // it. If neither lookup finds one, or either throws, this window centres on the screen
            // instead.
            try
            {
                // Tries Windows.Window.GetWindow first and falls back to
                // System.Windows.Window.GetWindow only when that returns null.
                var parent = System.Windows.Window.GetWindow(window);
                if (parent == null)
                    parent = System.Windows.Window.GetWindow(window);

                if (parent != null)
                {
                    // Under the standard WPF owner rule, an owned window stays above its owner and
                    // is minimized and closed with it.
                    this.Owner = parent;
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                }
                else
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
            catch (Exception)
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// Set title of the window with plugin versioning.
        /// </summary>
        /// <param name="pluginName">Plugin name desired for title</param>
        public void SetTitle(string pluginName = "")
        {
            // PluginName is replaced even when the argument is left out, so calling with no
            // argument sets it to an empty string.
            PluginName = pluginName;
            // The title is the GetVersion result followed by the licence boolean, which
            // interpolation writes as True or False; a later licence refresh replaces this title.
            Title = $"{this.GetVersion()} {this.IsLicenseValid()}";
        }

        /// <summary>
        /// Sets plugin title, base dll version and plugin dll build version
        /// </summary>
        /// <param name="pluginName">Plugin name</param>
        public void SetValues(string pluginName = "")
        {
            try
            {
                // A null or empty name gives a title of just the GetVersion result; any other name
                // adds the licence boolean after it, as in SetTitle.
                PluginName = pluginName;
                if (string.IsNullOrEmpty(pluginName))
                {
                    Title = this.GetVersion();
                }
                else
                {
                    Title = $"{this.GetVersion()} {this.IsLicenseValid()}";
                }
                // PluginVersion is taken from GetCommonsVersion here, but OnWindow_Loaded
                // overwrites it with the service's version when the IWindow service is found.
                PluginVersion = this.GetCommonsVersion();
            }
            catch (Exception ex)
            {
                // Errors while building the title are logged and otherwise ignored, leaving
                // whatever properties were already assigned.
                HandleError(ex);
            }
        }
        /// <summary>
        /// Shows dialog as Modal Window - Freezes any further execution process until window is closed
        /// </summary>
        /// <returns></returns>
        public bool? ShowDialog()
        {
            // IsDialog must be set before base.ShowDialog, because the Loaded handler that checks
            // it fires while the modal window is being shown. This method hides rather than
            // overrides Window.ShowDialog, so the flag is set only when the call goes through a
            // AlneNexWindow-typed reference.
            this.IsDialog = true;
            return base.ShowDialog();
        }
        /// <summary>
        /// Restore window from minimized state
        /// </summary>
        public void RestoreAndFocusWindow()
        {
            // Only a minimized window is restored to Normal; a maximized one keeps its state, and
            // focus is requested in either case.
            if (this.WindowState == WindowState.Minimized)
                this.WindowState = WindowState.Normal;
            this.Focus();
        }
        /// <summary>
        /// Check for uncaught exceptions from plugins UI thread.
        /// <for-developers>Known issue<br/>Exception is shown by catching only for first execution</for-developers>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Dispatcher.UnhandledException belongs to the thread's dispatcher, not to this
            // window, and the handler is added in the constructor and never removed. Every window
            // created on that thread therefore runs this for any unhandled exception there, and
            // each one closes itself.
            try
            {
                // Handled is set first, so the exception is already marked handled and does not
                // propagate further, even if closing or logging then throws.
                e.Handled = true;
                // Closing comes before logging, so the window is gone even if logging fails; the
                // catch below then records that failure.
                this.Close();
                HandleError(e.Exception);
            }
            catch (Exception ex)
            {
                // A failure while closing or logging is recorded through the located service
                // logger only.
                GeneralFunction.Container.GetService<ICustomLogger>(false).LogError(ex);
            }
        }

        /// <summary>
        /// Common place where we invoke errors to logger
        /// </summary>
        /// <param name="ex"></param>
        private void HandleError(Exception ex)
        {
            // Logs to this window's own logger when one is set, then always to the located service
            // logger, so one error can appear in both.
            var logger = this.LoggerInstance;
            if (logger != null)
            {
                logger.LogError(ex);
            }
            GeneralFunction.Container.GetService<ICustomLogger>(false).LogError(ex);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling member's name, so a property setter can call this
        /// with no argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
