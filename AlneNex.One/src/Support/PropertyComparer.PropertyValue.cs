/*
 * The rest of PropertyComparer: the named property's value of an object as text (null when the
 * object is null or has no such property).
 */
namespace Support;

internal partial class PropertyComparer
{
    private string GetPropertyValue(object item) => item?.GetType().GetProperty(propertyName)?.GetValue(item)?.ToString();
}
