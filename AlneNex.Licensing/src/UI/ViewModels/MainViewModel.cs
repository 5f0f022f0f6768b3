/*
 * Acts as the host view model of the licensing window. It holds one child view model at a time in
 * CurrentDataContext and swaps it when a ModelTypes value arrives through the messenger. All child
 * view models are injected once and reused, so returning to a screen shows the same instance with
 * its earlier state. The login screen is shown first, and each switch raises a change notification
 * so bound views follow. The remaining properties only expose the injected instances and a
 * MainModel.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;

namespace AlneNex.Licensing.UI.ViewModels
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public class MainViewModel : ObservableObject, IMainViewModel
    {
        /// <summary>
        /// Source of the ModelTypes messages that UpdateViewModel turns into screen switches.
        /// </summary>
        private readonly IMessenger _messenger;
        
        private ILoggerService _logService;
        /// <summary>
        /// Created with the instance, so Model is never null, even after the parameterless
        /// constructor.
        /// </summary>
        private readonly MainModel _model = new MainModel();
        /// <summary>
        /// Holds the child view model now shown; typed as object so any of the injected view model
        /// types fits.
        /// </summary>
        private  object currentDataContext;
        private readonly ILoginViewModel loginViewModel;
        private readonly ITrialViewModel trialViewModel;
        private readonly ITrialSuccessViewModel _trialSuccess;
        private readonly ITrialFailedViewModel _trialFailed;
        private readonly ITrialExpiredViewModel _trialExpired;
        private readonly ITrialWarningViewModel _trialWarningViewModel;
        private readonly ISignOutViewModel _signOutViewModel;
        private readonly IOfflineLicenseViewModel _offlineLicenseViewModel;

        /// <summary>
        /// Leaves every injected field null and registers no handler, so CurrentDataContext stays
        /// null unless it is set directly.
        /// </summary>
        public MainViewModel()
        {
            
        }
        
        public MainViewModel(ILoginViewModel loginViewModel,
            ITrialViewModel trialViewModel,IMessenger messenger,
            ITrialSuccessViewModel trialSuccess,ITrialFailedViewModel trialFailed,
            ITrialExpiredViewModel trialExpired,ITrialWarningViewModel trialWarringViewModel,ISignOutViewModel signOutViewModel
            ,ILoggerService logService
            ,IOfflineLicenseViewModel offlineLicenseViewModel)
        {
            this.loginViewModel = loginViewModel;
            this.trialViewModel = trialViewModel;
            _trialSuccess = trialSuccess;
            _trialFailed = trialFailed;
            _trialExpired = trialExpired;
            _trialWarningViewModel = trialWarringViewModel;
            this._signOutViewModel = signOutViewModel;
            this._messenger = messenger;
            // Starts on the login screen; assigning through the property rather than the field
            // raises PropertyChanged for any binding already present.
            this.CurrentDataContext = loginViewModel;
            // From here on, every ModelTypes message sent through this messenger calls
            // UpdateViewModel.
            this._messenger.Register<ModelTypes>(this.UpdateViewModel);
            _logService = logService;
            _offlineLicenseViewModel = offlineLicenseViewModel;
        }

        /// <summary>
        /// Gives subclasses access to the logger; setting it replaces the one UpdateViewModel
        /// writes to.
        /// </summary>
        protected ILoggerService LogService
        {
            get { return this._logService; }
            set { this._logService = value; }
        }

        /// <summary>
        /// Maps a ModelTypes value to the matching stored child view model, e.g.
        /// ModelTypes.TrialExpired makes CurrentDataContext the injected ITrialExpiredViewModel. A
        /// value with no case leaves the current screen unchanged, and only the Enter, Info and
        /// Exit log calls happen.
        /// </summary>
        private void UpdateViewModel(ModelTypes d)
        {
            _logService.Enter();
            this._logService.Info($"Updating CurrentDataContext: {d}");
            switch (d)
            {
                
                case ModelTypes.Login:

                    this.CurrentDataContext = this.LoginViewModel;
                    break;
                
                case ModelTypes.Trial:
                    this.CurrentDataContext = this.TrialViewModel;
                    break;
                
                case ModelTypes.TrialSuccess:
                    this.CurrentDataContext = this.TrialSuccess;
                    break;
                
                case ModelTypes.TrialFailed:
                    this.CurrentDataContext = this.TrialFailed;
                    break;
                
                case ModelTypes.TrialExpired:
                    this.CurrentDataContext = this.TrialExpired;
                    break;
                
                case ModelTypes.TrialWarring:
                    this.CurrentDataContext = this.TrialWarningViewModel;
                    break;
                
                case ModelTypes.SignOut:
                    this.CurrentDataContext = this.SignOutViewModel;
                    break;
                
                case ModelTypes.OfflineLicense:
                    // Reads the field directly; OfflineLicenseViewModel returns the same instance.
                    this.CurrentDataContext = this._offlineLicenseViewModel;
                    break;
            }

            _logService.Exit();
        }

        public object LoginMenuItem => ModelTypes.Login;

        public object LogOutMenuItem => ModelTypes.SignOut;

        public object TrialMenuItem => ModelTypes.TrialWarring;

        public void UpdateShowLoginMessage(object menuItem)
        {
            if (menuItem is ModelTypes modelType)
            {
                UpdateViewModel(modelType);
            }
        }

        public MainModel Model
        {
            get
            {
                return _model;
            }
        }

        public object CurrentDataContext
        {
            get
            {
                return this.currentDataContext;
            }

            set
            {
                // SetProperty stores the value and raises PropertyChanged only when the new
                // reference differs, so a message naming the screen already shown causes no
                // rebinding.
                SetProperty(ref currentDataContext, value);
            }
        }

        /// <summary>
        /// These getters return the instances given to the constructor, which UpdateViewModel uses
        /// as switch targets; after the parameterless constructor they are all null.
        /// </summary>
        public ILoginViewModel LoginViewModel
        {
            get
            {
                return loginViewModel;
            }

            
        }
        public ITrialViewModel TrialViewModel
        {
            get
            {
                return trialViewModel;
            }

            
        }
        public ITrialSuccessViewModel TrialSuccess
        {
            get
            {
                return _trialSuccess;
            }
        }

        public ITrialFailedViewModel TrialFailed
        {
            get
            {
                return _trialFailed;
            }

        }

        public ITrialExpiredViewModel TrialExpired
        {
            get
            {
                return _trialExpired;
            }
        }

        public ITrialWarningViewModel TrialWarningViewModel
        {
            get
            {
                return _trialWarningViewModel;
            }

        }

        public ISignOutViewModel SignOutViewModel
        {
            get
            {
                return this._signOutViewModel;
            }
        }

        public IOfflineLicenseViewModel OfflineLicenseViewModel
        {
            get
            {
                return _offlineLicenseViewModel;
            }
            
        }
    }
}
