/*
 * Carries no data; any meaning comes from its type alone.
 */
namespace AlneNex.Licensing.UI.Models
{
    public class TrialMessage
    {
        public TrialMessage()
        {
        }
    }
}
