using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.ReOrdering.Core.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase
    {
    }
}
