/*
 * Progress dialog that runs a collecting action once its content has rendered, then closes itself.
 * The action runs on the window's own thread and can call TrackProgress to move the bar and update
 * the label. After each update, an empty dispatch at background priority lets pending layout and
 * rendering work run, so the new percentage is drawn while the action is still busy.
 */
using System;
using System.Windows;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Windows;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Windows
{
    /// <summary>
    /// Interaction logic for CollcetiongElementsProgress.xaml
    /// </summary>
    public partial class CollcetiongElementsProgress : AlneNexWindow
    {
        #region Constructor

        public CollcetiongElementsProgress()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Properties

        public Action CollectingAction { get; set; }

        public bool IsCancelled { get; private set; } = false;

        #endregion Properties

        #region Event Handlers

        private void wndParameterProgres_ContentRendered(object sender, System.EventArgs e)
        {
            // Execute CollectingAction after the window has rendered
            this.CollectingAction?.Invoke();
            // The window closes as soon as the action returns, whether or not the action reported
            // any progress.
            this.Close();
        }

        public void TrackProgress(int percent)
        {
            this.Dispatcher.Invoke(new ProgressUpdateDelegate(Track), percent);
            // This call waits until all work queued above Background priority, such as rendering,
            // has run.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
        }

        private delegate void ProgressUpdateDelegate(int percent);

        void Track(int percent)
        {
            this.progressBar.Value = percent;
            this.percentLabel.Content = "Collecting elements " + percent.ToString() + "%";
        }
        private void wndParameterProgres_Closed(object sender, EventArgs e)
        {
            this.DialogResult = true;
        }

        private void wndParameterProgres_Loaded(object sender, RoutedEventArgs e)
        {
            this.percentLabel.Content = $"Collecting elements 0%";
        }
        #endregion Event Handlers
    }
}
