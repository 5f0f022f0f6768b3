using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.UI.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AlneNex.Licensing.UI.Commands
{
    /// <summary>
    /// Defines the <see cref="BaseCommand" />
    /// </summary>
    public abstract class BaseCommand : ObservableObject, IBaseCommand
    {
        protected readonly IBaseCommandHelper _baseCommandHelper;
        protected readonly ILoggerService _logService;
        private bool _isRunning;

        /// <summary>
        /// The ExecuteCommandAsync
        /// </summary>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <returns>The <see cref="Task"/></returns>
        public abstract Task ExecuteCommandAsync(object parameter);

        /// <summary>
        /// Defines the _canExecute
        /// </summary>
        protected bool _canExecute = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCommand"/> class.
        /// </summary>
        protected BaseCommand()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCommand"/> class.
        /// </summary>
        /// <param name="baseCommandHelper">The baseCommandHelper<see cref="IBaseCommandHelper"/></param>
        protected BaseCommand(IBaseCommandHelper baseCommandHelper)
        {
            _baseCommandHelper = baseCommandHelper;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCommand"/> class.
        /// </summary>
        /// <param name="baseCommandHelper">The baseCommandHelper<see cref="IBaseCommandHelper"/></param>
        /// <param name="logService">The logService<see cref="ILoggerService"/></param>
        protected BaseCommand(IBaseCommandHelper baseCommandHelper, ILoggerService logService)
        {
            _baseCommandHelper = baseCommandHelper;
            _logService = logService;
        }

        /// <summary>
        /// The CanExecuteChanged
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The CanExecute
        /// </summary>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public virtual bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        public async virtual void Execute(object parameter)
        {
            await _baseCommandHelper.ExecuteAsync(this, parameter);
        }

        /// <summary>
        /// The ExecuteAsync
        /// </summary>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <returns>The <see cref="Task"/></returns>
        public async virtual Task ExecuteAsync(object parameter)
        {
            await _baseCommandHelper.ExecuteAsync(this, parameter);
        }

        /// <summary>
        /// The SetCanExecute
        /// </summary>
        /// <param name="canExecute">The canExecute<see cref="bool"/></param>
        public virtual void SetCanExecute(bool canExecute)
        {
            _canExecute = canExecute;
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsRunning
        /// </summary>
        public bool IsRunning { get => _isRunning; set { SetProperty(ref _isRunning, value); OnPropertyChanged(nameof(IsNotRunning)); } }
        /// <summary>
        /// Gets a value indicating whether IsNotRunning
        /// </summary>
        public bool IsNotRunning
        {
            get { return !IsRunning; }
        }
    }
}
