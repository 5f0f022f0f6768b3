/*
 * Shared WPF command base for the licensing UI commands, holding a can-execute flag, a running
 * flag with change notification, and two ways to run a subclass's ExecuteCommandAsync. Execute
 * calls it directly and only traces exceptions, while ExecuteAsync hands the command to the
 * helper, which toggles the flags around the call. CanExecuteChanged is wired to
 * CommandManager.RequerySuggested, so bound controls re-query CanExecute when WPF suggests a
 * requery, not when SetCanExecute changes the flag.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.UI.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AlneNex.Licensing.UI.Commands
{
    public abstract class BaseCommand : ObservableObject, IBaseCommand
    {
        #region Data

        protected readonly IBaseCommandHelper _baseCommandHelper;
        protected readonly ILoggerService _logService;
        private bool _isRunning;

        /// <summary>
        /// Starts true and is changed only through SetCanExecute; subclasses in this document that
        /// override CanExecute do not read it.
        /// </summary>
        protected bool _canExecute = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructors that are not given a helper or logger leave those fields null, so
        /// ExecuteAsync and logging need instances built with them.
        /// </summary>
        protected BaseCommand()
        {
        }

        protected BaseCommand(IBaseCommandHelper baseCommandHelper)
        {
            _baseCommandHelper = baseCommandHelper;
        }

        protected BaseCommand(IBaseCommandHelper baseCommandHelper,
                              ILoggerService logService)
        {
            _baseCommandHelper = baseCommandHelper;
            _logService = logService;
        }

        #endregion

        #region Command

        /// <summary>
        /// Generic command event handler
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// Generic command can execute coding
        /// </summary>
        /// <param name="parameter">Parameter supplied with the command</param>
        /// <returns>True - if command can execute, False - if command cannot execute</returns>
        public virtual bool CanExecute(object? parameter)
        {
            return _canExecute;
        }

        /// <summary>
        /// Generic command execute method
        /// </summary>
        /// <param name="parameter">Parameter supplied with the command</param>
        public async virtual void Execute(object? parameter)
        {
            // Execute is async void, so callers cannot await it; exceptions from
            // ExecuteCommandAsync are caught here and written to Trace so they do not escape into
            // the UI thread.
            try
            {
                await ExecuteCommandAsync(parameter);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public abstract Task ExecuteCommandAsync(object? parameter);

        public async virtual Task ExecuteAsync(object? parameter)
        {
            await _baseCommandHelper.ExecuteAsync(this,
                                                  parameter);
        }

        public virtual void SetCanExecute(bool canExecute)
        {
            _canExecute = canExecute;
        }

        #endregion

        #region Properties

        public bool IsRunning
        {
            get => _isRunning;
            // Also raises change notification for IsNotRunning, because that property is computed
            // from IsRunning and has no field of its own.
            set
            {
                bool returnValue = SetProperty(ref _isRunning,
                                               value);
                OnPropertyChanged(nameof(IsNotRunning));
            }
        }

        public bool IsNotRunning => !IsRunning;

        #endregion
    }
}
