/*
 * The rest of SheetInfoCreator: the new sheet rows themselves. A row made from a template sheet
 * takes a free number derived from the source's, a row made from a placeholder takes the
 * placeholder's number and name; both wait as ToAdd until the creation job runs.
 */
using AlneNex.One.SheetGen.Core.Models;

namespace AlneNex.One.SheetGen.Services
{
    public partial class SheetInfoCreator
    {
        /// <summary>
        /// The step counts the rows of one request, so each takes the next free number after the
        /// source's; without a source, numbers follow the free "XX-" ones.
        /// </summary>
        private SheetInfo CreateSheetInfo(SheetTemplate template, int step, SheetInfo sourceSheet)
        {
            int number = step;
            string sheetNumber = sourceSheet == null
                ? RenumberingService.GetUniqueSheetNumber(ExistingSheetNumbers, ref number)
                : RenumberingService.GetUniqueDuplicateSheetNumber(ExistingSheetNumbers, sourceSheet.SheetNumber, ref number);
            ExistingSheetNumbers.Add(sheetNumber);

            return new SheetInfo
            {
                SheetNumber = sheetNumber,
                Name = sourceSheet?.Name ?? sheetNumber,
                TemplateSheetId = template.TemplateSheetId,
                Template = Copy(template),
                UpdateState = sourceSheet == null ? UpdateStates.ToAdd : UpdateStates.ToDuplicate
            };
        }

        private SheetInfo CreateSheetFromPlaceholder(SheetTemplate template, PlaceholderSheet placeholder)
        {
            ExistingSheetNumbers.Add(placeholder.SheetNumber);
            return new SheetInfo
            {
                SheetNumber = placeholder.SheetNumber,
                Name = placeholder.Name,
                TemplateSheetId = template.TemplateSheetId,
                Template = Copy(template),
                UpdateState = UpdateStates.ToAdd
            };
        }

        /// <summary>
        /// Each row keeps its own template, since the options are applied per row afterwards.
        /// </summary>
        private static SheetTemplate Copy(SheetTemplate template) => new()
        {
            Name = template.Name,
            Path = template.Path,
            TemplateSheetId = template.TemplateSheetId,
            PlaceholderId = template.PlaceholderId,
            TitleBlockTypeId = template.TitleBlockTypeId
        };
    }
}
