/*
 * Closed handlers for the three duplicate dialogs opened by the menu commands; each one re-applies
 * the view grid filter and recomputes the status counters. They run when the dialog closes, before
 * ShowDialog returns, so they fire on cancel as well as on confirm. The later DuplicateViews call
 * does its own refresh after the copies are added.
 */
using System;

namespace AlneNex.One.SheetGen.ViewModels
{
	public partial class ViewManagerViewModel
	{
        #region Duplicate Dialog Handlers
        /// <summary>
        /// Refreshes the views after the "duplicate as dependent" dialog is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DuplicationDialogClosed(object sender, EventArgs e)
        {
            RefreshViews();
            RefreshCounts();
        }
        /// <summary>
        /// Refreshes the views after the "duplicate with detailing" dialog is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DuplicationWithDetailingDialogClosed(object sender, EventArgs e)
        {
            RefreshViews();
            RefreshCounts();
        }
        /// <summary>
        /// Refreshes the views after the regular duplicate dialog is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DuplicationRegularDialogClosed(object sender, EventArgs e)
        {
            RefreshViews();
            RefreshCounts();
        }
        #endregion
    }
}
