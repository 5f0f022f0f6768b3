/*
 * Window that stays open until a SheetsNewHost message arrives through the shared EventAggregator,
 * then closes itself and drops its subscription.
 */
using AlneNex.One.Commons.WindowControl;
using Support;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class NewPlaceholderWindow : AlneNexWindow
    {
        public NewPlaceholderWindow()
        {
            InitializeComponent();

            EventAggregator.Instance.Subscribe<SheetsNewHost>(this, Message);
        }

        private void Message(SheetsNewHost obj)
        {
            Close();
            EventAggregator.Instance.Unsubscribe<SheetsNewHost>(this);
        }
    }
}
