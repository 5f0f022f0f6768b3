/*
 * Menu commands that duplicate the selected views in one of three Revit duplication modes, or
 * delete them after a yes/no confirmation. Each duplicate command opens the duplicate dialog and
 * hooks a Closed handler that redraws the grid and the counters. When the dialog is confirmed, it
 * passes a snapshot of the selection and the dialog's copy count to DuplicateViews. Delete passes
 * its snapshot to YesNoDialogOpener, which marks the views for trashing and sends them to the
 * document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.SheetGen.ViewModels
{
    public partial class ViewManagerViewModel
    {
        #region Duplicate Options Commands

        /// <summary>
        /// Commands for Duplicating Options.
        /// </summary>
        [BindableMethod("DuplicateAsDependant")]
        public void DuplicateAsDependant()
        {
            IDuplicateView dialog = ContainerHolder.SecondaryContainer.GetService<IDuplicateView>(false);
            dialog.Owner = this.View;
            // The handler is subscribed before ShowDialog, so its refresh runs whenever the dialog
            // closes, on cancel as well. On confirm, DuplicateViews refreshes again after it adds
            // the copies.
            dialog.Closed += DuplicationDialogClosed;

            bool? dialogResult = dialog.ShowDialog();

            if (dialogResult is true)
            {
                // ToList takes the selection as it stands when the dialog is confirmed; NumberOfCopies
                // copies are made of each view in it.
                DuplicateViews(SelectedViews.ToList(), ViewDuplicateOption.AsDependent, dialog.NumberOfCopies);
            }
        }
        /// <summary>
        /// Commands for Duplicating Options.
        /// </summary>
        [BindableMethod("DuplicateWithDetailing")]
        public void DuplicateWithDetailing()
        {
            IDuplicateView dialog = ContainerHolder.SecondaryContainer.GetService<IDuplicateView>(false);
            dialog.Owner = this.View;
            dialog.Closed += DuplicationWithDetailingDialogClosed;

            bool? dialogResult = dialog.ShowDialog();

            if (dialogResult is true)
            {
                DuplicateViews(SelectedViews.ToList(), ViewDuplicateOption.WithDetailing, dialog.NumberOfCopies);
            }
        }
        /// <summary>
        /// Commands for Duplicating Options.
        /// </summary>
        [BindableMethod("Duplicate")]
        public void Duplicate()
        {
            IDuplicateView dialog = ContainerHolder.SecondaryContainer.GetService<IDuplicateView>(false);
            dialog.Owner = this.View;
            dialog.Closed += DuplicationRegularDialogClosed;

            bool? dialogResult = dialog.ShowDialog();

            if (dialogResult is true)
            {
                DuplicateViews(SelectedViews.ToList(), ViewDuplicateOption.Duplicate, dialog.NumberOfCopies);
            }
        }
        #endregion
        /// <summary>
        /// Delete Selected View Commands
        /// </summary>
        [BindableMethod("Delete")]
        public void Delete()
        {
            // Example: two selected views pick the plural text, which is lowercased and placed
            // into the DeleteWarning format string.
            string txt = SelectedViews.Count > 1
                ? Resources.StringsCommon.DeleteViews.ToLower()
                : Resources.StringsCommon.DeleteView.ToLower();
            string message = string.Format(Resources.StringsCommon.DeleteWarning, txt);

            List<ViewManagerView> views = SelectedViews.ToList();

            // This is true only when the user confirmed. By then the views are already marked to
            // be trashed and sent off, so only the grid and the counters are redrawn here.
            if (YesNoDialogOpener(views, message))
            {
                RefreshViews();
                RefreshCounts();
            }
        }
    }
}
