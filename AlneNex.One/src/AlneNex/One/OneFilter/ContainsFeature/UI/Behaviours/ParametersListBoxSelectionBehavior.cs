/*
 * Fixes ListBoxSelectionBehavior to ParameterViewModel so that XAML, which cannot name generic
 * types, can attach it.
 */
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;

namespace AlneNex.One.OneFilter.ContainsFeature.UI.Behaviours;

public class ParametersListBoxSelectionBehavior : ListBoxSelectionBehavior<ParameterViewModel>
{

}
