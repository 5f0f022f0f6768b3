/*
 * Whether a save dialog creates a new item or updates an existing one.
 */
namespace AlneNex.One.OneFilter.CommonLibrary.UI.Windows
{
    public enum SavingMode
    {
        Save,
        Update
    }
}
