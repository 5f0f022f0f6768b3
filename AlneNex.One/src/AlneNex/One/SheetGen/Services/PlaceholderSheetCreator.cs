/*
 * Builds new placeholder sheets in memory, either as fresh sheets based on an optional source or
 * as copies of a source sheet, each marked ToAdd. Each sheet gets a number from the renumbering
 * service that avoids the base class's ExistingSheetNumbers. The number is added to that set at
 * once, so later sheets in the same batch, and later calls, skip it. Default values are assigned
 * to the sheet-instance parameters first. Duplicate then overwrites them with the source's values.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Models;
using Support;

namespace AlneNex.One.SheetGen.Services
{
    public class PlaceholderSheetCreator : SheetModelCreator<PlaceholderSheet>, IPlaceholderSheetCreator, ISheetModelCreator<PlaceholderSheet>
    {
        public PlaceholderSheetCreator(Document document, IPlaceholderSheetParameterService parameterService, ISheetRenumberingService renumberingService)
            : base(document, parameterService, renumberingService)
        {
        }

        /// <summary>
        /// num starts at 1 and is passed by ref, so the renumbering service can carry its position
        /// from one iteration to the next. ExistingSheetNumbers must be assigned before this method
        /// or Duplicate is called.
        /// </summary>
        public override IList<PlaceholderSheet> Create(CreateSheetOptions<PlaceholderSheet> createRequest)
        {
            List<SelectionParameter> parametersForSheetInstanceType = ParametersManagerService.Instance.GetParametersForInstanceType<PlaceholderSheet>(SetActionType.Used);
            List<PlaceholderSheet> list = new List<PlaceholderSheet>();
            int num = 1;
            for (int i = 0; i < createRequest.NumberToCreate; i++)
            {
                string text = RenumberingService.GetUniqueSheetNumber(ExistingSheetNumbers, ref num);
                PlaceholderSheet item = CreatePlaceholderSheet(createRequest.Template, text);
                ParameterService.EnsureAndPopulate(item, parametersForSheetInstanceType);
                // Recording the number straight away keeps the next iteration from being given the
                // same number.
                ExistingSheetNumbers.Add(text);
                list.Add(item);
            }
            return list;
        }

        public override IList<PlaceholderSheet> Duplicate(CreateSheetOptions<PlaceholderSheet> createRequest)
        {
            List<SelectionParameter> parametersForSheetInstanceType = ParametersManagerService.Instance.GetParametersForInstanceType<PlaceholderSheet>(SetActionType.Used);
            List<PlaceholderSheet> list = new List<PlaceholderSheet>();
            int num = 1;
            for (int i = 0; i < createRequest.NumberToCreate; i++)
            {
                ISheetModel sourceSheet = createRequest.Template;
                // Unlike Create, this passes the source sheet's number to the renumbering service.
                string text = RenumberingService.GetUniqueDuplicateSheetNumber(ExistingSheetNumbers, sourceSheet.SheetNumber, ref num);
                PlaceholderSheet placeholderSheet = DuplicatePlaceholderSheet(sourceSheet, text);
                ParameterService.EnsureAndPopulate(placeholderSheet, parametersForSheetInstanceType);
                // Values are copied after the defaults are assigned, so the source's values
                // replace the defaults.
                CopyParameterValues(sourceSheet, placeholderSheet);
                ExistingSheetNumbers.Add(text);
                list.Add(placeholderSheet);
            }
            return list;
        }

        /// <summary>
        /// Number and name both start as the new number. With a source, the sheet takes the
        /// source's id as its template and the source's number and name as its originals, and the
        /// source's name becomes its name. Without a source, name and original name are "Unnamed".
        /// </summary>
        private PlaceholderSheet CreatePlaceholderSheet(ISheetModel source, string sheetNumber)
        {
            PlaceholderSheet placeholderSheet = new PlaceholderSheet();
            placeholderSheet.SheetNumber = sheetNumber;
            placeholderSheet.Name = sheetNumber;
            placeholderSheet.UpdateState = UpdateStates.ToAdd;
            if (source != null)
            {
                placeholderSheet.TemplateSheetId = source.SheetId;
                placeholderSheet.OriginalNumber = source.SheetNumber;
                placeholderSheet.Name = source.Name;
                placeholderSheet.OriginalName = source.Name;
            }
            else
            {
                placeholderSheet.Name = "Unnamed";
                placeholderSheet.OriginalName = "Unnamed";
            }
            return placeholderSheet;
        }

        /// <summary>
        /// The source is required here. Only the name takes the source's name; the original name is
        /// left unset.
        /// </summary>
        private PlaceholderSheet DuplicatePlaceholderSheet(ISheetModel source, string sheetNumber)
        {
            PlaceholderSheet placeholderSheet = new PlaceholderSheet();
            placeholderSheet.TemplateSheetId = source.SheetId;
            placeholderSheet.OriginalNumber = source.SheetNumber;
            placeholderSheet.SheetNumber = sheetNumber;
            placeholderSheet.Name = sheetNumber;
            placeholderSheet.Name = source.Name;
            placeholderSheet.UpdateState = UpdateStates.ToAdd;
            return placeholderSheet;
        }

        /// <summary>
        /// Walks the target's parameters and copies each value from the source's matching
        /// parameter; parameters the source lacks keep their defaults.
        /// </summary>
        private void CopyParameterValues(ISheetModel source, PlaceholderSheet target)
        {
            foreach (ParameterModel current in target.Parameters)
            {
                ParameterModel sourceParameter = ((SheetModelBase)source).FindParameter(current.Parameter, current is ProjectInformationParameterModel);
                if (sourceParameter == null)
                {
                    continue;
                }
                current.SetValue(sourceParameter.Value);
            }
        }
    }
}
