/*
 * Opens the new-sheet window with a view model that combines template creation and placeholders.
 * It is loaded with the document's composed sheets and the composed placeholders. The window slots
 * are static like those of the placeholder service but separate from them.
 */
using AlneNex.One.SheetGen.UI.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Support;

namespace AlneNex.One.SheetGen.Services
{
    public class CreateSheetWindowsService : CreateWindowsServiceBase<SheetInfo>, ICreateSheetWindowsService
    {
        private static Window s_currentNewSheetWindow;
        private static Window s_currentDuplicateWindow;

        public CreateSheetWindowsService(IDialogsService dialogsService, IPlaceholderRepository placeholdersRepo)
            : base(dialogsService, placeholdersRepo) { }

        protected override Window CurrentNewSheetWindow { get => s_currentNewSheetWindow; set => s_currentNewSheetWindow = value; }

        protected override Window CurrentDuplicateWindow { get => s_currentDuplicateWindow; set => s_currentDuplicateWindow = value; }

        protected override Window CreateNewSheetWindow(SheetInfo selected)
        {
            var vm = new MainViewModel2(
                new CreateFromTemplateViewModel<SheetInfo>(DialogsService),
                new PlaceholdersViewModel(DialogsService));

            var allSheets = new List<SheetInfo>();
            // Only composed sheets and placeholders are loaded, and selected is passed alongside
            // them.
            allSheets.AddRange(SheetsRepository.Sheets.Where(sheet => sheet.UpdateState != UpdateStates.ToTrash));

            var allPlaceholders = new List<PlaceholderSheet>();
            allPlaceholders.AddRange(PlaceholdersRepo.GetAll().Where(comp => comp.UpdateState != UpdateStates.ToTrash));
            
            vm.Initialize(allSheets, allPlaceholders, selected);

            var window = new NewSheetWindow();
            window.DataContext = vm;

            return window;
        }

        /// <summary>
        /// Sheets are duplicated by creating new ones from the first of them as template.
        /// </summary>
        protected override Window CreateDuplicateSheetWindow(IEnumerable<SheetInfo> selected)
        {
            return CreateNewSheetWindow(selected.FirstOrDefault());
        }
    }
}
