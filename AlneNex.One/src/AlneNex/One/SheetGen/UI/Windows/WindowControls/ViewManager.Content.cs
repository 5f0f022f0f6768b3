/*
 * The view manager window's view model over the document's views.
 */
using AlneNex.One.SheetGen.ViewModels;

namespace AlneNex.One.SheetGen.Windows.WindowControls
{
    public partial class ViewManager
    {
        partial void InitializeViewModel()
        {
            DataContext = new ViewManagerViewModel(this);
        }
    }
}
