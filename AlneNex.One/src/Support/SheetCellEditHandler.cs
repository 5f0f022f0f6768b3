/*
 * Checks a committed grid cell edit before the grid accepts it, choosing the check by the bound
 * column's path: sheet number, sheet name, or any other parameter column. A failed check shows a
 * message through the dialogs service and returns false, and HandleCellEdit then cancels the edit.
 * A passing check can still ask for a confirmation, using results from the oa calls. The outcome,
 * the sheet's number read from the model and the editing text box come back together in one
 * EditValidationResult. Duplicate numbers are compared through keys built by the nested
 * SheetNumberContext from a number and the sheet's collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Revit.Helpers;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Services;

namespace Support
{
    internal class SheetCellEditHandler<T> : ISheetCellEditHandler<T> where T : ISheetModel
    {
        private readonly IDialogsService dialogsService;

        public SheetCellEditHandler(IDialogsService dialogsService)
        {
            this.dialogsService = dialogsService;
        }

        /// <summary>
        /// Edits that are not commits, rows that are not ISheetModel, unbound columns and
        /// non-TextBox editors all pass with shouldContinueEdit true. A null allSheetsProvider
        /// means no number is treated as a duplicate.
        /// </summary>
        public EditValidationResult HandleCellEdit(DataGrid dataGrid, DataGridCellEditEndingEventArgs e, Func<IEnumerable<ISheetModel>> allSheetsProvider = null)
        {
            bool shouldContinueEdit = true;
            bool shouldShowConfirmation = false;
            bool shouldFocusAfterConfirmation = false;
            TextBox editingTextBox = e.EditingElement as TextBox;
            ISheetModel edittedSheet = e.Row?.Item as ISheetModel;
            // Without a sheet there is no number to report, so null goes in its place.
            if (edittedSheet == null)
            {
                return new EditValidationResult(shouldContinueEdit, shouldShowConfirmation, shouldFocusAfterConfirmation, null, editingTextBox);
            }
            if (e.EditAction == DataGridEditAction.Commit)
            {
                if (e.Column is DataGridBoundColumn boundColumn && zbz.cvfx(boundColumn) != null && editingTextBox != null)
                {
                    string path = zbz.cvfx(boundColumn);
                    // The number test comes first, then the name test. Any other bound path is
                    // handled as a parameter column.
                    if (IsSheetNumberColumn(path))
                    {
                        shouldContinueEdit = ValidateSheetNumber(edittedSheet, editingTextBox.Text, allSheetsProvider, out shouldShowConfirmation);
                        if (!shouldContinueEdit)
                        {
                            e.Cancel = true;
                            shouldFocusAfterConfirmation = !StringUtility.aljb(editingTextBox.Text, edittedSheet.SheetNumber, true);
                        }
                    }
                    else if (IsSheetNameColumn(path))
                    {
                        shouldContinueEdit = ValidateSheetName(edittedSheet, editingTextBox.Text, out shouldShowConfirmation);
                        if (!shouldContinueEdit)
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        shouldContinueEdit = ValidateParameterValue(edittedSheet, dataGrid, editingTextBox.Text, boundColumn, out shouldShowConfirmation);
                        if (!shouldContinueEdit)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            // SheetNumber is read from the model, not from the text box, so it does not reflect
            // the text being committed.
            return new EditValidationResult(shouldContinueEdit, shouldShowConfirmation, shouldFocusAfterConfirmation, edittedSheet.SheetNumber, editingTextBox);
        }

        /// <summary>
        /// Checks run in a fixed order: blank, duplicate, invalid characters. The first failure
        /// shows its message and returns false with shouldShowConfirmation left false.
        /// </summary>
        private bool ValidateSheetNumber(ISheetModel sheet, string sheetNumber, Func<IEnumerable<ISheetModel>> allSheetsProvider, out bool shouldShowConfirmation)
        {
            shouldShowConfirmation = false;
            if (string.IsNullOrWhiteSpace(sheetNumber))
            {
                Holder296.cxph(this.dialogsService, FernSpindle.bqwn());
                return false;
            }
            if (IsDuplicateSheetNumber(sheet, sheetNumber, allSheetsProvider))
            {
                string text;
                // When oa.ainb supplies text for the sheet, the duplicate message includes it.
                // Otherwise a general duplicate message is shown.
                if (oa.ainb(sheet, out text))
                {
                    Holder296.cxph(this.dialogsService, SharedHolder368.bjqw(Holder0992.cwyo(), text));
                }
                else
                {
                    Holder296.cxph(this.dialogsService, Singleton235.citr());
                }
                return false;
            }
            if (HasInvalidCharacters(sheetNumber))
            {
                Holder296.cxph(this.dialogsService, jaf.bnml());
                return false;
            }
            // A confirmation is asked for only after a number has passed every check.
            shouldShowConfirmation = oa.aimu(sheet, sheetNumber, false);
            return true;
        }

        /// <summary>
        /// Blank names are allowed here. Only a null name, or one with an invalid view-name
        /// character, is rejected.
        /// </summary>
        private bool ValidateSheetName(ISheetModel sheet, string sheetName, out bool shouldShowConfirmation)
        {
            shouldShowConfirmation = false;
            if (HasInvalidCharacters(sheetName))
            {
                Holder296.cxph(this.dialogsService, rdx.ceqz());
                return false;
            }
            shouldShowConfirmation = oa.aims(sheet, sheetName, false);
            return true;
        }

        /// <summary>
        /// Returns true with no message when the column maps to no known parameter or the sheet
        /// lacks it. Project-information values are never parsed. Other values are parsed only when
        /// they are not blank.
        /// </summary>
        private bool ValidateParameterValue(ISheetModel sheet, DataGrid dataGrid, string value, DataGridBoundColumn column, out bool shouldShowConfirmation)
        {
            shouldShowConfirmation = false;
            SelectionParameter selectionParameter = GetSelectionParameter(column);
            if (selectionParameter == null)
            {
                return true;
            }
            // The last argument is true only for project-information parameters, so the lookup
            // differs between the two kinds.
            ParameterModel parameterModel = oa.aimq(sheet, selectionParameter, selectionParameter.ParameterType == SelectionParameterType.ProjectInformation);
            if (parameterModel == null)
            {
                return true;
            }
            if (selectionParameter.ParameterType == SelectionParameterType.ProjectInformation)
            {
                shouldShowConfirmation = oa.aimr(sheet, parameterModel, value);
                return true;
            }
            // Blank input skips parsing, so clearing an Integer or Double cell is accepted.
            if (!string.IsNullOrWhiteSpace(value) && !TryParseValue(selectionParameter, value, out string error))
            {
                Holder296.cxph(this.dialogsService, SharedHolder368.bjqw(div.bblq(), error));
                return false;
            }
            // The value is checked against every selected row, not only the edited one. The
            // non-short-circuit | makes aimr run for each selected sheet even after one has
            // already asked for confirmation. With nothing selected, the flag stays false.
            List<ISheetModel> list = dataGrid?.SelectedItems?.Cast<ISheetModel>().ToList() ?? new List<ISheetModel>();
            using List<ISheetModel>.Enumerator enumerator = list.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ISheetModel selectedSheet = enumerator.Current;
                ParameterModel selectedParameter = oa.aimq(selectedSheet, selectionParameter, false);
                if (selectedParameter != null)
                {
                    shouldShowConfirmation = (oa.aimr(selectedSheet, selectedParameter, value) | shouldShowConfirmation);
                }
            }
            return true;
        }

        /// <summary>
        /// Matches a parameter by the column's binding path. The cell template's editor type tells
        /// the two kinds apart: a TextBox editor selects a project-information parameter, and any
        /// other editor selects a parameter of another kind. Returns null when cvfw yields a blank
        /// value or nothing matches.
        /// </summary>
        private static SelectionParameter GetSelectionParameter(DataGridBoundColumn column)
        {
            string text = column == null ? null : zbz.cvfw(column);
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            List<SelectionParameter> parametersForInstanceType = ParametersManagerService.dgpu.GetParametersForInstanceType<T>(default);
            DataTemplate template = rqh.cfrm(column);
            FrameworkElementFactory visualTree = template?.VisualTree;
            FrameworkElementFactory element = visualTree == null ? null : hqc.bknn(visualTree);
            bool flag = element?.Type == typeof(TextBox);
            return parametersForInstanceType.FirstOrDefault((SelectionParameter a) => Singleton258.IsPropertyNamed(a.Path, zbz.cvfx(column)) && (flag ? a.ParameterType == SelectionParameterType.ProjectInformation : a.ParameterType != SelectionParameterType.ProjectInformation));
        }

        /// <summary>
        /// The error text is reassigned before each parse, so a throwing parse leaves the message
        /// for the expected type. Storage types other than Integer and Double always succeed. Both
        /// parses use the current culture. For example, "12.5" fails for Integer but passes for
        /// Double where the culture uses a dot decimal separator.
        /// </summary>
        private static bool TryParseValue(SelectionParameter parameter, string value, out string error)
        {
            error = SheetSlot421.cnfo(oba.bycn());
            try
            {
                switch (parameter.ParameterStorageType)
                {
                    case Autodesk.Revit.DB.StorageType.Integer:
                        error = SheetSlot421.cnfo(SharedInstanceHolder200.bsmg());
                        int.Parse(value);
                        break;
                    case Autodesk.Revit.DB.StorageType.Double:
                        error = SheetSlot421.cnfo(Holder3483.bwzh());
                        double.Parse(value);
                        break;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one key from the edited sheet's collection and the new number. It compares that
        /// key with a key from every other sheet's current number, using IsPropertyNamed. The sheet
        /// itself, null entries and sheets with a blank number are skipped.
        /// </summary>
        private static bool IsDuplicateSheetNumber(ISheetModel sheet, string sheetNumber, Func<IEnumerable<ISheetModel>> allSheetsProvider)
        {
            IEnumerable<ISheetModel> enumerable = allSheetsProvider?.Invoke() ?? Enumerable.Empty<ISheetModel>();
            if (enumerable == null)
            {
                return false;
            }
            string key = gir.bhum(new SheetNumberContext(sheet, sheetNumber));
            return enumerable.Any((ISheetModel v) => v != null && v != sheet && !string.IsNullOrWhiteSpace(v.SheetNumber) && Singleton258.IsPropertyNamed(gir.bhum(new SheetNumberContext(v, v.SheetNumber)), key));
        }

        /// <summary>
        /// Returns an empty string for a non-positive id value, for the text "null" in any letter
        /// case, for the crll value, or when no value text is found. Otherwise it returns the
        /// parameter's string value.
        /// </summary>
        private static string GetSheetCollection(ISheetModel sheet)
        {
            ParameterModel parameter = SharedInstanceHolder057.bsal(sheet)?.FirstOrDefault(IsSheetCollectionParameter);
            ParameterStringValue parameterStringValue = parameter == null ? null : SingletonHolder3385.cprk(parameter);
            ParameterIdValue parameterIdValue = aeri.dgdn(parameterStringValue);
            if (parameterIdValue != null && parameterIdValue.Id <= 0)
            {
                return string.Empty;
            }
            string text = parameterStringValue?.Value;
            if (string.Equals(text, "null", StringComparison.OrdinalIgnoreCase) || string.Equals(text, InstanceHolder0605.crll(), StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
            return text ?? string.Empty;
        }

        private static bool IsSheetCollectionParameter(ParameterModel parameter)
        {
            return parameter != null && InstanceHolder0145.crhg(parameter) == ParameterDataType.SheetCollection;
        }

        /// <summary>
        /// A null text counts as invalid, so a null number or name is always rejected. Any other
        /// result from bnbt than -1 also fails.
        /// </summary>
        private static bool HasInvalidCharacters(string text)
        {
            return text == null || iva.bnbt(text, ViewConstants.InvalidViewNameCharacters) != -1;
        }

        /// <summary>
        /// Matches either the literal column text or the mfr.buhk value, ignoring case under
        /// invariant rules. IsSheetNameColumn does the same with its own pair.
        /// </summary>
        private static bool IsSheetNumberColumn(string path)
        {
            if (!string.Equals(path, "Sheet Number", StringComparison.InvariantCultureIgnoreCase))
            {
                return string.Equals(path, mfr.buhk(), StringComparison.InvariantCultureIgnoreCase);
            }
            return true;
        }

        private static bool IsSheetNameColumn(string path)
        {
            if (!string.Equals(path, "Sheet Name", StringComparison.InvariantCultureIgnoreCase))
            {
                return string.Equals(path, nvk.bxqq(), StringComparison.InvariantCultureIgnoreCase);
            }
            return true;
        }

        /// <summary>
        /// Pairs a candidate number with the sheet's collection for building duplicate keys. The
        /// collection is read once in the constructor, so later changes to the sheet are not
        /// reflected.
        /// </summary>
        private sealed class SheetNumberContext : ISheetIdentity
        {
            private readonly string sheetNumber;

            private readonly string sheetCollection;

            public SheetNumberContext(ISheetModel sheet, string sheetNumber)
            {
                this.sheetNumber = sheetNumber;
                this.sheetCollection = GetSheetCollection(sheet);
            }

            public string SheetNumber => this.sheetNumber;

            public string SheetCollection => this.sheetCollection;
        }
    }
}
