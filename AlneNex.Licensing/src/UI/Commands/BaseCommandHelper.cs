/*
 * Runs a command's ExecuteCommandAsync while marking the command as busy. It clears the
 * can-execute flag and sets IsRunning before the call, then restores both in a finally block so
 * they are reset even when the call throws. Exceptions are logged and not rethrown.
 */
using AlneNex.Licensing.UI.Services;
using System;
using System.Threading.Tasks;
namespace AlneNex.Licensing.UI.Commands
{
    public class BaseCommandHelper : IBaseCommandHelper
    {
        #region Data

        protected readonly ILoggerService _logService;

        #endregion

        #region Constructor

        public BaseCommandHelper(ILoggerService logService)
        {
            _logService = logService;
        }

        #endregion

        #region Methods

        public async Task ExecuteAsync(IBaseCommand baseCommand,
                                       object? parameter)
        {
            baseCommand.SetCanExecute(false);
            baseCommand.IsRunning = true;
            try
            {
                await baseCommand.ExecuteCommandAsync(parameter);
            }
            catch (Exception exp)
            {
                this._logService.Error(exp);
            }
            finally
            {
                baseCommand.IsRunning = false;
                baseCommand.SetCanExecute(true);
            }
        }

        #endregion
    }
}
