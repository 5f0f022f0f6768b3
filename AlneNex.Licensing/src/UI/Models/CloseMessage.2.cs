/*
 * Carries no data; receivers react to the message's type alone.
 */
namespace AlneNex.Licensing.UI.Models
{
    public class CloseMessage
    {
        public CloseMessage()
        {
        }
    }
}
