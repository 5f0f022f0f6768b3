// Stand-in for Syncfusion's WPF SfDataGrid (outside library, not served): a WPF DataGrid.
using System.Windows.Controls;

namespace Syncfusion.UI.Xaml.Grid
{
    public class SfDataGrid : DataGrid
    {
    }
}
