/*
 * The rest of the family parameters panel: the transfer view model of the window hosting it (the
 * model window's or the family window's). Written from the panel's Loaded handler.
 */
using System.Windows;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;

namespace AlneNex.One.ParaManager.UI.UserControls
{
    public partial class FamilyParameters
    {
        private static TransferParameterModel TransferModelOf(Window window) => window switch
        {
            ModelWindow modelWindow => modelWindow.TransferViewModel,
            _ => null
        };
    }
}
