/*
 * Keeps at most one new-sheet window and one duplicate window open per slot. A show call builds
 * and shows a window only when its slot is empty; otherwise it focuses the window that is already
 * open. Derived classes decide how each window is built. They may also override the slot
 * properties, which sends every read and write, including the clearing on close, to their own
 * storage.
 */
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;
using System.Windows;

namespace AlneNex.One.SheetGen.Services
{
    public abstract class CreateWindowsServiceBase<TSheet> : ICreateWindowsService<TSheet> where TSheet : ISheetModel
    {
        protected readonly IDialogsService DialogsService;
        protected readonly IPlaceholderRepository PlaceholdersRepo;

        private Window _currentNewSheetWindow;
        private Window _currentDuplicateWindow;

        protected CreateWindowsServiceBase(IDialogsService dialogsService, IPlaceholderRepository placeholdersRepo)
        {
            DialogsService = dialogsService;
            PlaceholdersRepo = placeholdersRepo;
        }

        /// <summary>
        /// By default each instance has its own slots; overriding them with static storage makes
        /// the limit hold across instances.
        /// </summary>
        protected virtual Window CurrentNewSheetWindow { get => _currentNewSheetWindow; set => _currentNewSheetWindow = value; }

        protected virtual Window CurrentDuplicateWindow { get => _currentDuplicateWindow; set => _currentDuplicateWindow = value; }

        /// <summary>
        /// Creates new instance of NewSheetWindow with all required settings, data and
        /// handlers
        /// </summary>
        /// <param name="selected">Selected existing sheet</param>
        /// <returns>an instance of NewSheetWindow</returns>
        protected abstract Window CreateNewSheetWindow(TSheet selected);

        /// <summary>
        /// Creates new instance of DuplicateSheetWindow with all required settings, data and
        /// handlers
        /// </summary>
        /// <param name="selected">Set of sheets to be duplicated</param>
        /// <returns>an instance of DuplicateSheetWindow</returns>
        protected abstract Window CreateDuplicateSheetWindow(IEnumerable<TSheet> selected);

        public void ShowNewSheetWindow(TSheet selected)
        {
            if (CurrentNewSheetWindow is null)
            {
                // The slot is filled before Show, and the Closed handler empties it, so the next
                // call after closing builds a new window with fresh data. While a window is open,
                // the selected argument is ignored.
                CurrentNewSheetWindow = CreateNewSheetWindow(selected);
                CurrentNewSheetWindow.Closed += (a, b) => CurrentNewSheetWindow = null;
                CurrentNewSheetWindow.Show();
            }
            else
            {
                var isSucceeded = CurrentNewSheetWindow.Focus();
            }
        }

        public void ShowDuplicatePlaceholdersWindow(IEnumerable<TSheet> selected)
        {
            if (CurrentDuplicateWindow is null)
            {
                // Same pattern as the new-sheet window, applied to the duplicate slot.
                CurrentDuplicateWindow = CreateDuplicateSheetWindow(selected);
                CurrentDuplicateWindow.Closed += (a, b) => CurrentDuplicateWindow = null;
                CurrentDuplicateWindow.Show();
            }
            else
            {
                var isSucceeded = CurrentDuplicateWindow.Focus();
            }
        }
    }
}
