/*
 * Window-service contract of the rule dialog, which the rules view model fills and shows modally.
 */
namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;

public interface ICreateRule : IUIService<ICreateRuleViewModel>
{
}
