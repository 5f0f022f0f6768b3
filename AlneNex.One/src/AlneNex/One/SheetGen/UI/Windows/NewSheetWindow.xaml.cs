/*
 * Hosts the sheets tab and the placeholders tab, and closes itself and unsubscribes once a
 * SheetsNewHost message arrives through the shared EventAggregator.
 */
using AlneNex.One.Commons.WindowControl;
using Support;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class NewSheetWindow : AlneNexWindow
    {
        public NewSheetWindow()
        {
            InitializeComponent();

            EventAggregator.Instance.Subscribe<SheetsNewHost>(this, Message);
        }

        private void Message(SheetsNewHost obj)
        {
            Close();
            EventAggregator.Instance.Unsubscribe<SheetsNewHost>(this);
        }

        /// <summary>
        /// Only a valid license is forwarded to the sheets tab. An invalid result is ignored, so
        /// the tab keeps whatever state it already had.
        /// </summary>
        protected override void ApplyLicense(bool isLicenseValid)
        {
            if (isLicenseValid)
            {
                (SheetsTab as ILicenseRequiredWindow)?.ApplyLicense(isLicenseValid);
            }
        }
    }
}
