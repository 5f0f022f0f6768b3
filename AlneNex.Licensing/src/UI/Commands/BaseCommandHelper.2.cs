using System;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    /// <summary>
    /// Defines the <see cref="BaseCommandHelper" />
    /// </summary>
    public class BaseCommandHelper : IBaseCommandHelper
    {
        /// <summary>
        /// Defines the _logService
        /// </summary>
        protected readonly UI.Services.ILoggerService _logService;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCommandHelper"/> class.
        /// </summary>
        /// <param name="logService">The logService<see cref="Services.ILoggerService"/></param>
        public BaseCommandHelper(UI.Services.ILoggerService logService)
        {
            _logService = logService;
        }

        /// <summary>
        /// The ExecuteAsync
        /// </summary>
        /// <param name="baseCommand">The baseCommand<see cref="IBaseCommand"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <returns>The <see cref="Task"/></returns>
        public async Task ExecuteAsync(IBaseCommand baseCommand, object parameter)
        {
            await baseCommand.ExecuteCommandAsync(parameter);
        }
    }
}
