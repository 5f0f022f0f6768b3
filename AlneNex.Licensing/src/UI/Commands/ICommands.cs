/*
 * The command contracts that the view models take and the login window's views bind to; each
 * command class of this folder implements its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;

namespace AlneNex.Licensing.UI.Commands
{
    public interface ILoginCommand : IBaseCommand { }

    public interface ITrialCommand : IBaseCommand
    {
        /// <summary>
        /// Fills the given list with the country names offered on the trial form.
        /// </summary>
        Task GetCountriesAsync(List<string> countries, ILoggerService logger);
    }

    public interface IActivateTrialCommand : IBaseCommand { }

    public interface ICancelTrialCommand : IBaseCommand { }

    public interface ISkipLoggingCommand : IBaseCommand { }

    public interface IBuyNowCommand : IBaseCommand { }

    public interface ISupportCommand : IBaseCommand { }

    public interface ICloseCommand : IBaseCommand { }

    public interface ILogoutCommand : IBaseCommand { }

    public interface IOfflineLicenseCommand : IBaseCommand { }

    public interface IOnlineLicenseCommand : IBaseCommand { }

    public interface ICreateRequestFileCommand : IBaseCommand { }

    public interface IActivateOfflineCommand : IBaseCommand
    {
        /// <summary>
        /// Prepares the offline licence form's model when its view model is built.
        /// </summary>
        Task InitializeAsync(OfflineLicenseModel model);
    }
}
