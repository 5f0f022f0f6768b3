/*
 * Opens the windows for creating and duplicating placeholder sheets through the single-window
 * logic of CreateWindowsServiceBase. The two open windows are kept in static fields, so all
 * instances of this service share them and only one window of each kind exists at a time. These
 * slots are separate from those of the sheet service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AlneNex.One.SheetGen.UI.Windows;
using Support;

namespace AlneNex.One.SheetGen.Services
{
    public class CreatePlaceholderWindowsService : CreateWindowsServiceBase<PlaceholderSheet>, ICreatePlaceholderWindowsService
    {
        private static Window s_currentNewSheetWindow;
        private static Window s_currentDuplicateWindow;

        public CreatePlaceholderWindowsService(IDialogsService dialogsService, IPlaceholderRepository placeholdersRepo)
            : base(dialogsService, placeholdersRepo) { }

        protected override Window CurrentNewSheetWindow { get => s_currentNewSheetWindow; set => s_currentNewSheetWindow = value; }

        protected override Window CurrentDuplicateWindow { get => s_currentDuplicateWindow; set => s_currentDuplicateWindow = value; }

        protected override Window CreateNewSheetWindow(PlaceholderSheet selected)
        {
            var vm = new PlaceholderPanelViewModel(new CreateFromTemplateViewModel<PlaceholderSheet>(DialogsService));

            var allPlaceholders = new List<PlaceholderSheet>();
            // Only composed placeholders are offered, and the selected one is passed to Load
            // together with them.
            allPlaceholders.AddRange(PlaceholdersRepo.GetAll().Where(composedHolder => composedHolder.UpdateState != UpdateStates.ToTrash));

            vm.Initialize(allPlaceholders, selected);

            var window = new NewPlaceholderWindow();
            window.DataContext = vm;

            return window;
        }

        protected override Window CreateDuplicateSheetWindow(IEnumerable<PlaceholderSheet> selected)
        {
            var window = new DuplicatePlaceholderWindow();

            var all = new List<PlaceholderSheet>();
            // The selection is copied into a new list before the view model receives it.
            all.AddRange(selected);

            var vm = new CreatePlaceholderSheetsViewModel(all);

            // The view model is told how many composed placeholders the repository already holds.
            vm.TotalSheetsCount = (PlaceholdersRepo.GetAll().Count(composedHolder => composedHolder.UpdateState != UpdateStates.ToTrash));
            window.DataContext = vm;

            return window;
        }
    }
}
