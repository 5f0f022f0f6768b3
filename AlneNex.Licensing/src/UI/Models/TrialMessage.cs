/*
 * Empty class with no members, so an instance carries nothing beyond its type.
 */
namespace AlneNex.Licensing.UI.Models
{
    public class TrialMessage
    {
    }
}
