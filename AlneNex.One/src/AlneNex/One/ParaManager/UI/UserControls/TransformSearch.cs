/*
 * Search target: Parameter (0 and the default) or Family.
 */
namespace AlneNex.One.ParaManager.UI.UserControls;

public enum TransformSearch
{
    Parameter,
    Family
}
