/*
 * Base of the bindable models that the premium (licensed) views show.
 */
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.License
{
    public abstract class PremiumModel : ModelBase
    {
    }
}
