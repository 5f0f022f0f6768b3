/*
 * Drives a progress window during filtering. Callers set the totals for categories, types and
 * elements and advance the current counts. Each change rewrites the window's detail text and pumps
 * pending window messages through Application.DoEvents so the window repaints between steps.
 * TrackProgress is the per-category step: it stores the percent, counts one more finished category
 * and refreshes both the bar and the text. Type and element counters restart at zero whenever a
 * new total is set, while the category counter is only ever incremented.
 */
using AlneNex.One.OneFilter.UI.Windows;
using System;

namespace AlneNex.One.OneFilter.ViewModels
{
    public class ProgressViewModel
    {
        #region Fields
        private ProgressWindow _window;
        private bool _isCancelled;
        private int _percent;
        private bool _skipCategory;
        /// <summary>
        /// Each counter starts as its own instance at 0/0, so the text can be built before any
        /// total is set.
        /// </summary>
        private CountInfo _categoryCount = new CountInfo();
        private CountInfo _typeCount = new CountInfo();
        private CountInfo _elementCount = new CountInfo();
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="window">The progress window referred to</param>
        public ProgressViewModel(ProgressWindow window)
        {
            // Every update writes to this window's controls, so it must be set before any progress
            // call.
            Window = window;
        } // ProgressViewModel

        /// <summary>
        /// The window
        /// </summary>
        public ProgressWindow Window { get => _window; set => _window = value; }

        /// <summary>
        /// The IsCancelled
        /// </summary>
        public bool IsCancelled { get => _isCancelled; set => _isCancelled = value; }

        /// <summary>
        /// The Percent
        /// </summary>
        public int Percent { get => _percent; set => _percent = value; }

        /// <summary>
        /// The SkipCategory
        /// </summary>
        public bool SkipCategory { get => _skipCategory; set => _skipCategory = value; }

        /// <summary>
        /// The CategoryCount
        /// </summary>
        public CountInfo CategoryCount { get => _categoryCount; set => _categoryCount = value; }

        /// <summary>
        /// The TypeCount
        /// </summary>
        public CountInfo TypeCount { get => _typeCount; set => _typeCount = value; }

        /// <summary>
        /// The ElementCount
        /// </summary>
        public CountInfo ElementCount { get => _elementCount; set => _elementCount = value; }

        /// <summary>
        /// Stores the percent, counts the finished category and updates the UI
        /// </summary>
        /// <param name="percent"></param>
        public void TrackProgress(int percent)
        {
            // Example: with CategoryCount at 3/8, TrackProgress(40) sets the bar to 40 and the
            // text to Category(4/8); type and element counts are left untouched.
            Percent = percent;
            CategoryCount.Current++;
            UpdateProgress(percent);
            UpdateTotalProgress();
        }

        /// <summary>
        /// The UpdateTotalProgress
        /// </summary>
        public void UpdateTotalProgress()
        {
            string text;
            // Example: Category 2/5, Type 1/3 and Elements 40/120 give "Category(2/5) Type(1/3)
            // Elements(40/120)"; with SkipCategory set, the text is only "Type(1/3)
            // Elements(40/120)".
            if (!SkipCategory)
            {
                text = $"Category({CategoryCount.Current}/{CategoryCount.Total}) Type({TypeCount.Current}/{TypeCount.Total}) Elements({ElementCount.Current}/{ElementCount.Total})";
            }
            else
            {
                text = $"Type({TypeCount.Current}/{TypeCount.Total}) Elements({ElementCount.Current}/{ElementCount.Total})";
            }

            Window.detailText.Text = text;
            // DoEvents processes the queued window messages, input included, so other handlers can
            // run in the middle of this call.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// The UpdateProgress
        /// </summary>
        /// <param name="percent">The percent<see cref="int"/></param>
        private void UpdateProgress(int percent)
        {
            // Example: 45 sets the bar to 45.0 and the label to the localized progress word
            // followed by "45%".
            Window.progressBar.Value = Convert.ToDouble(percent);
            Window.summaryLabel.Content = LocalizedTexts.Progress + " " + percent + "%";
        }

        /// <summary>
        /// The SetSkipCategory
        /// </summary>
        /// <param name="skipCategory">The skipCategory<see cref="bool"/></param>
        public void SetSkipCategory(bool skipCategory)
        {
            // Affects only text built after this call; the category counts keep their values.
            SkipCategory = skipCategory;
        }

        /// <summary>
        /// The SetCategory
        /// </summary>
        /// <param name="total">The total<see cref="int"/></param>
        public void SetCategory(int total)
        {
            // Sets only the total and leaves the current count as is, because TrackProgress
            // advances it.
            CategoryCount.Total = total;
            // Update UI
            UpdateTotalProgress();
        }

        /// <summary>
        /// The UpdateType
        /// </summary>
        public void UpdateType()
        {
            // Counts one type per call; SetType sets this back to 0 when a new total starts.
            TypeCount.Current++;
            // Update UI
            UpdateTotalProgress();
        }

        /// <summary>
        /// The SetType
        /// </summary>
        /// <param name="total">The total<see cref="int"/></param>
        public void SetType(int total)
        {
            // Resetting Current together with the new total keeps the text from carrying over the
            // previous count; for example, Type(3/3) becomes Type(0/5).
            TypeCount.Current = 0;
            TypeCount.Total = total;
            // Update UI
            UpdateTotalProgress();
        }

        /// <summary>
        /// The SetElement
        /// </summary>
        /// <param name="total">The total<see cref="int"/></param>
        public void SetElement(int total)
        {
            // Element counts likewise restart at 0 for each new total.
            ElementCount.Current = 0;
            ElementCount.Total = total;
            // Update UI
            UpdateTotalProgress();
        }

        /// <summary>
        /// The UpdateElement
        /// </summary>
        public void UpdateElement(int count)
        {
            // Unlike UpdateType, this takes the absolute count, so callers pass the running
            // number, such as 40 for Elements(40/120), not an increment.
            ElementCount.Current = count;
            // Update UI
            UpdateTotalProgress();
        }

        /// <summary>
        /// Called when the window closes before the collection finished: the collection stops.
        /// </summary>
        public void Close(bool isCancelled) => IsCancelled = isCancelled;
    }

    /// <summary>
    /// A mutable total/current pair; both start at 0, and nothing here keeps Current within Total.
    /// </summary>
    public class CountInfo
    {
        #region Fields
        private int _total;
        private int _current;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public CountInfo()
        {
        } // CountInfo

        /// <summary>
        /// The Total
        /// </summary>
        public int Total { get => _total; set => _total = value; }


        /// <summary>
        /// The Current
        /// </summary>
        public int Current { get => _current; set => _current = value; }
    }
}
