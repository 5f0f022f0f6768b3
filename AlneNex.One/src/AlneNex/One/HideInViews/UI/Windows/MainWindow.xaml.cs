/*
 * Shows the main window and keeps a static reference to the most recently constructed instance,
 * clearing it when that window closes. The window starts fully transparent and is revealed only
 * when WPF raises its first Loaded event. When the base class reports an invalid licence, the
 * window closes.
 */
namespace AlneNex.One.HideInViews.UI.Windows
{
    /// <summary>
    /// نمایانگر پنجره اصلی قابل تعامل برای استفاده‌کننده.
    /// </summary>
    public partial class MainWindow : AlneNex.One.Commons.WindowControl.AlneNexWindow
    {
        #region -----------------< Constructors & Destructor >-----------------
        /// <summary>
        /// مقداردهی اولیه اجزای پنجره و ثبت آن به عنوان پنجره فعال.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();

            // The title is set to an empty string, so the window shows no title text.
            this.Title = "";
            // Set during construction, so CurrentWindow already points here before the window is
            // shown.
            CurrentWindow = this;

            // Clearing on close stops callers from using a window that has already closed.
            this.Closed += (s, e) =>
            {
                CurrentWindow = null;
            };

            ActivatingMainWindow();
        }
        #endregion

        #region -----------------< Properties >-----------------
        /// <summary>
        /// نمونه فعال از پنجره اصلی فعلی برنامه.
        /// </summary>
        public static MainWindow? CurrentWindow { get; private set; }
        #endregion
        #region -----------------< Methods >-----------------
        /// <summary>
        /// پنهان کردن پنجره تا زمان بارگذاری کامل و نمایش آن پس از بارگذاری.
        /// </summary>
        private void ActivatingMainWindow()
        {
            // The window is invisible while WPF lays it out, and becomes visible only when
            // RevealWindow runs.
            this.Opacity = 0d;

            // Declared as null first, so the lambda below can refer to its own variable when
            // unsubscribing.
            System.Windows.RoutedEventHandler? routedEventHandler = null;
            routedEventHandler = (s, a) =>
            {
                // The handler unsubscribes before revealing, so a repeated Loaded event does not
                // run the reveal again.
                this.Loaded -= routedEventHandler;

                RevealWindow();
            };
            this.Loaded += routedEventHandler;
        }

        /// <summary>
        /// Makes the window visible once it is laid out.
        /// </summary>
        private void RevealWindow()
        {
            this.Opacity = 1d;
        }

        /// <summary>
        /// ارزیابی و اعمال مجوز لاینسنس.
        /// </summary>
        /// <param name="isLicenseValid">بولین نمایانگر اعتبار مجوز.</param>
        protected override void ApplyLicense(bool isLicenseValid)
        {
            // A valid licence leads to no action here.
            if (isLicenseValid == false)
            {
                Close();
            }
        }
        #endregion
    }
}
