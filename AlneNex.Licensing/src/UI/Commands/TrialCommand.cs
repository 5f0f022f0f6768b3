/*
 * When run, sends the bare ModelTypes.Trial value through the messenger for any listening
 * recipient to act on. CanExecute is not overridden here, so it comes from BaseCommand.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;

namespace AlneNex.Licensing.UI.Commands;

/// <summary>
/// Represents the "Start Trial" command.
/// </summary>
public class TrialCommand : BaseCommand, ITrialCommand
{
    private readonly IMessenger _messenger;

    public TrialCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
    {
        _messenger = messenger;
    }

    public override async Task ExecuteCommandAsync(object? parameter)
    {
        _messenger.Send(ModelTypes.Trial);
    }

    /// <summary>
    /// Adds the English names of the countries the system knows, sorted, once each.
    /// </summary>
    public Task GetCountriesAsync(List<string> countries, ILoggerService logger)
    {
        logger.Enter();
        var names = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(culture => new RegionInfo(culture.Name).EnglishName)
            .Distinct()
            .OrderBy(name => name);
        lock (countries)
        {
            countries.AddRange(names);
        }
        logger.Exit();
        return Task.CompletedTask;
    }
}
