/*
 * Dialog contracts; IYesNoDialog redeclares WindowStartupLocation and Width with new so callers
 * holding the interface can set them.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces
{
    public interface IConfirmClearCache:IDialog
    {

    }
    public interface IYesNoDialog:IDialog
    {
        string Message { get; set; }
        new WindowStartupLocation WindowStartupLocation { get; set; }
        new double Width { get; set; }

    }
}
