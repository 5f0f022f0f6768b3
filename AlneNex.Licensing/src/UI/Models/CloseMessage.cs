/*
 * Empty marker message; ActivateOfflineCommand sends a new instance after a successful offline
 * activation, so only its type carries meaning.
 */
namespace AlneNex.Licensing.UI.Models
{
    public class CloseMessage
    {
    }
}
