/*
 * Whether a visualized parameter is read from the instance or from its type.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature
{
    public enum ParameterEnum
    {
        Instance,
        Type
    }
}
