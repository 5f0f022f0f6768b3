/*
 * Opens the support web page with the system's default handler, then sends a CloseMessage through
 * the messenger.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Commands;

/// <summary>
/// Represents the "Create support case" command.
/// </summary>
public class SupportCommand : BaseCommand, ISupportCommand
{
    private readonly IMessenger _messenger;

    public SupportCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
    {
        _messenger = messenger;
    }

    public override async Task ExecuteCommandAsync(object? parameter)
    {
        var supportUrl = "https://www.vendor.example/contact-us/";
        // UseShellExecute must be true for a URL, because a web address is not an executable file;
        // on .NET Core the default is false.
        var processStartInfo = new ProcessStartInfo
        {
            FileName = supportUrl,
            UseShellExecute = true
        };
        Process.Start(processStartInfo);

        // The close message is sent only after Process.Start returns, so if starting the browser
        // throws, the window is not told to close.
        _messenger.Send(new CloseMessage());
    }
}
