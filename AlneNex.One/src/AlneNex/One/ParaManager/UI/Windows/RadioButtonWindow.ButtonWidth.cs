/*
 * The rest of RadioButtonWindow: the width its callers give both options. Written from those
 * callers, which chain it onto the constructor.
 */
namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class RadioButtonWindow
    {
        public RadioButtonWindow SetButtonWidth(double width)
        {
            FirstRadioButton.Width = width;
            SecondRadioButton.Width = width;
            return this;
        }
    }
}
