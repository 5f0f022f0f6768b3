/*
 * Acts as the shell's navigator: it holds one instance of each screen view model, starts on the
 * login one, and swaps CurrentDataContext whenever a ModelTypes value is sent through the
 * messenger. The setter goes through SetProperty, so a view bound to CurrentDataContext is told to
 * show the new screen. Screens never reference each other; they switch by sending a ModelTypes
 * value, which UpdateViewModel maps to the matching stored view model.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using System.Reflection;
using Module = System.Reflection.Module;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class MainViewModel : ObservableObject, IMainViewModel
    {
        private readonly IMessenger _messenger;

        private readonly MainModel _mainModel = new MainModel();

        /// <summary>
        /// Holds the screen object currently shown; it stays null only when the parameterless
        /// constructor is used.
        /// </summary>
        private object? currentDataContext;

        #region  View Models

        readonly ILoginViewModel _loginViewModel;

        readonly ITrialViewModel _trialViewModel;

        readonly ITrialSuccessViewModel _trialSuccess;

        readonly ITrialFailedViewModel _trialFailed;

        readonly ITrialExpiredViewModel _trialExpired;

        readonly ITrialWarningViewModel _trialWarringViewModel;

        readonly ISignOutViewModel _signOutViewModel;

        readonly IOfflineLicenseViewModel _offlineLicenseViewModel;

        #endregion

        #region Services

        /// <summary>
        /// Used by UpdateViewModel for start, verbose and end log entries, so it has to be set
        /// before any ModelTypes message is handled.
        /// </summary>
        protected ILoggerService LogService { get; set; }

        #endregion Services

        #region Constructor

        #region Primary Constructors

        /// <summary>
        /// Sets nothing and registers no handler, so CurrentDataContext stays null and messages
        /// never change it.
        /// </summary>
        public MainViewModel()
        {

        }

        public MainViewModel(
            ILoginViewModel loginViewModel,
            ITrialViewModel trialViewModel,
            IMessenger messenger,
            ITrialSuccessViewModel trialSuccess,
            ITrialFailedViewModel trialFailed,
            ITrialExpiredViewModel trialExpired,
            ITrialWarningViewModel trialWarringViewModel,
            ISignOutViewModel signOutViewModel,
            ILoggerService logService,
            IOfflineLicenseViewModel offlineLicenseViewModel)
        {
            _loginViewModel = loginViewModel;
            _trialViewModel = trialViewModel;
            _trialSuccess = trialSuccess;
            _trialFailed = trialFailed;
            _trialExpired = trialExpired;
            _trialWarringViewModel = trialWarringViewModel;
            _signOutViewModel = signOutViewModel;
            _messenger = messenger;
            // Goes through the property setter, so the login screen is the first one shown and
            // change notification fires.
            CurrentDataContext = loginViewModel;
            // From here on, UpdateViewModel runs for each ModelTypes message the messenger
            // delivers.
            _messenger.Register<ModelTypes>(UpdateViewModel);
            LogService = logService;
            _offlineLicenseViewModel = offlineLicenseViewModel;
        }

        #endregion Primary Constructors

        #endregion Constructor

        /// <summary>
        /// Maps a ModelTypes value to the matching stored view model. A value outside the listed
        /// cases hits default, keeps the current screen, and is still logged. Sending the value of
        /// the screen already shown changes nothing, since SetProperty sees an equal reference.
        /// </summary>
        private void UpdateViewModel(ModelTypes t)
        {
            LogService.StartMethodLog();
            LogService.Verbose($"Updating CurrentDataContext: {t}");
            switch (t)
            {
                case ModelTypes.Login: CurrentDataContext = LoginViewModel; break;
                case ModelTypes.Trial: CurrentDataContext = TrialViewModel; break;
                case ModelTypes.TrialSuccess: CurrentDataContext = TrialSuccess; break;
                case ModelTypes.TrialFailed: CurrentDataContext = TrialFailed; break;
                case ModelTypes.TrialExpired: CurrentDataContext = TrialExpired; break;
                case ModelTypes.TrialWarring: CurrentDataContext = TrialWarningViewModel; break;
                case ModelTypes.SignOut: CurrentDataContext = SignOutViewModel; break;
                case ModelTypes.OfflineLicense: CurrentDataContext = OfflineLicenseViewModel; break;
                default: break;

            }
            LogService.EndMethodLog();
        }


        public MainModel Model
        {
            get { return _mainModel; }
        }

        /// <summary>
        /// Get or set CurrentDataContext
        /// </summary>
        public object? CurrentDataContext
        {
            get { return this.currentDataContext ?? null; }
            set
            {
                // SetProperty compares the old and new values with the default equality comparer
                // and raises PropertyChanging and PropertyChanged only when they differ.
                bool isPropertyChanged = base.SetProperty<object?>(ref this.currentDataContext, value, nameof(CurrentDataContext));
            }
        }

        public ILoginViewModel LoginViewModel
        {
            get { return _loginViewModel; }
        }

        public ITrialViewModel TrialViewModel
        {
            get { return _trialViewModel; }
        }

        public ITrialSuccessViewModel TrialSuccess
        {
            get { return _trialSuccess; }
        }

        public ITrialFailedViewModel TrialFailed
        {
            get { return _trialFailed; }
        }

        public ITrialExpiredViewModel TrialExpired
        {
            get { return _trialExpired; }
        }

        public ITrialWarningViewModel TrialWarningViewModel
        {
            get { return _trialWarringViewModel; }
        }

        public ISignOutViewModel SignOutViewModel
        {
            get { return _signOutViewModel; }
        }

        public IOfflineLicenseViewModel OfflineLicenseViewModel
        {
            get { return _offlineLicenseViewModel; }
        }
    }
}
