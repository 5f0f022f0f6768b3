/*
 * Shows a 30-second countdown while GDriveAPI.GetCredentials runs on a separate STA thread under a
 * token that cancels after 30 seconds. A BackgroundWorker starts that thread and blocks on an
 * AutoResetEvent until it finishes; when the worker completes, the window closes. Closing calls
 * Update(true) on the token store and cancels the token, so an unfinished sign-in is stopped.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using AlneNex.One.Commons.Googledirve;
using Google.Apis.Auth.OAuth2;
using Support;
using Syncfusion.UI.Xaml.ProgressBar;

namespace AlneNex.One.Commons.UI.Windows
{
    /// <summary>
    /// Interaction logic for CountdownTimer.xaml
    /// </summary>
    public partial class CountdownTimer : AlneNex.One.Commons.WindowControl.AlneNexWindow
    {
        private readonly GoogleDriveAuthentication _tokenStore;
        /// <summary>
        /// Signalled by the credential thread once GetCredentials returns, which lets the worker
        /// finish.
        /// </summary>
        private readonly EventWaitHandle _waitHandle = new AutoResetEvent(false);
        private readonly BackgroundWorker _bgWorker = new BackgroundWorker();
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();

        internal CountdownTimer(GoogleDriveAuthentication tokenStore)
        {
            InitializeComponent();
            _tokenStore = tokenStore;
            ProgressBar.Progress = 0;
            ProgressBar.Maximum = 30;
            // Cancellation at 30 seconds matches the animation, so the sign-in is cancelled as the
            // bar reaches zero.
            _cancellation.CancelAfter(TimeSpan.FromSeconds(30));
            InitWindow();
            RunAnimation(ProgressBar);
        }
        private void InitWindow()
        {

            DataContext = this;
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.DoWork += _bgWorker_DoWork;
            _bgWorker.RunWorkerCompleted += _bgWorker_RunWorkerCompleted;

            if (_bgWorker.IsBusy != true)
            {
                _bgWorker.RunWorkerAsync();
            }
        }

        private void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs on a pool thread. Update(false) is called before the credential thread starts, and
        /// Update(true) only when the window closes.
        /// </summary>
        private void _bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _tokenStore.Update(false);
            var thread = new Thread(BrowserAuthenticate);
            // The credential thread is set to the single-threaded apartment model before it
            // starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            var waited = _waitHandle.WaitOne();
        }

        void BrowserAuthenticate()
        {
            var credential = GDriveAPI.GetCredentials(_tokenStore, _cancellation.Token);


            var signalled = _waitHandle.Set();
        }

        /// <summary>
        /// Builds one discrete key frame per second: at second s the bar shows 30 − s. Example: at
        /// 10 seconds, i is 20, so the bar shows 20. A final frame sets 0 at 30 seconds.
        /// </summary>
        private void RunAnimation(FrameworkElement element)
        {
            var range = 30;
            var animDoubleKeyFrame = new DoubleAnimationUsingKeyFrames();
            for (int i = range; i > 0; i--)
            {
                var timeSpan = TimeSpan.FromSeconds(range - i);
                var keyFrame = new DiscreteDoubleKeyFrame(i, KeyTime.FromTimeSpan(timeSpan));
                animDoubleKeyFrame.KeyFrames.Add(keyFrame);
            }
            animDoubleKeyFrame.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(30))));

            Storyboard.SetTarget(animDoubleKeyFrame, element);
            Storyboard.SetTargetProperty(animDoubleKeyFrame, new PropertyPath(SfCircularProgressBar.ProgressProperty));

            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animDoubleKeyFrame);
            // The storyboard is started with the window as its containing object.
            storyboard.Begin(this);
        }

        private void userControl_Closing(object sender, CancelEventArgs e)
        {
            _tokenStore.Update(true);
            _cancellation.Cancel();
        }
    }
}
