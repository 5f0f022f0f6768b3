/*
 * Layout of one optional grid column (header, whether it is shown, width, position) that the
 * windows copy between their grids and keep between sessions. Written from its callers.
 */
using AlneNex.One.Commons.Models;

namespace AlneNex.One.ParaManager.Core.Models
{
    public class Column : ModelBase
    {
        private bool _isVisible;
        private double _width = double.NaN;
        private int _displayIndex = -1;

        public string Header { get; set; }

        public string Name => Header;

        public bool IsMainColumn { get; set; }

        public bool IsVisible
        {
            get => _isVisible;
            set { _isVisible = value; OnPropertyChanged(); }
        }

        public double Width
        {
            get => _width;
            set { _width = value; OnPropertyChanged(); }
        }

        public int DisplayIndex
        {
            get => _displayIndex;
            set { _displayIndex = value; OnPropertyChanged(); }
        }
    }
}
