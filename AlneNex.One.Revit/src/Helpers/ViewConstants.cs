/*
 * The characters Revit refuses in a view or sheet name (the same set NameValidator checks).
 */
namespace AlneNex.One.Revit.Helpers
{
    public static class ViewConstants
    {
        public static readonly char[] InvalidViewNameCharacters = @"\:{}[]|;<>?`~".ToCharArray();
    }
}
