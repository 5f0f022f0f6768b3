/*
 * The kind of family a drawing import makes per family; ONE_BRICK is the only kind, and the import
 * window answers it with a coming-soon message.
 */
namespace AlneNex.One.PointKit.Models
{
    public enum TemplateType
    {
        ONE_BRICK
    }
}
