/*
 * Edits an existing spreadsheet-to-view link held in the SelectedExcel passed to the constructor.
 * Init copies that link's settings into the bindable properties and, for tier 0, rebuilds the
 * worksheet and named-range choices from the file or a shared cache. SetValues does the same when
 * another file is chosen. DataValidation checks the view name as it changes. The generate command
 * writes the edited values back onto the same SelectedExcel instance and closes the dialog with a
 * true result, so the caller sees the changes through its own reference.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Models;
using AlneNex.One.TableGen.Stuff;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.Enums;
using AlneNex.One.UIBehaviours.Behaviors;
using AlneNex.One.UIBehaviours.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ViewType = Autodesk.Revit.DB.ViewType;

namespace AlneNex.One.TableGen.ViewModels
{
    public class UpdateViewModel : AddBaseViewModel
    {
        /// <summary>
        /// The link being edited. OnGenerateCommand changes it in place, and Init and SetValues
        /// read it for the current choices.
        /// </summary>
        private readonly SelectedExcel _selectedExcel;

        public UpdateViewModel(List<SelectedExcel> existingTables, SelectedExcel selectedExcel) : base(existingTables)
        {
            this.IsBusy = false;
            this.CanGenerate = false;
            this._selectedExcel = selectedExcel;
            // Runs OnGenerateCommand with the dialog window as parameter, enabled by CanAdd.
            this.GenerateCommand = new CommandBase<Window>(OnGenerateCommand, CanAdd);
            // Init is not called here, so the fields keep their defaults until Init is called
            // separately.
            this.Generate();
        }

        public void Init()
        {
            try
            {
                // Matches by integer value, so the link's tier and the items in Tiers need only
                // share numbers. No match yields the default.
                this.SelectedTier = this.Tiers.FirstOrDefault(G => G.AsInt() == this._selectedExcel.Tier.AsInt());
                this.SelectedViewType = this.ViewTypes.FirstOrDefault(G => G.Id == this._selectedExcel.ImportTypeId);
                this.ViewScale = _selectedExcel.ViewScale;
                this.BlackAndWhite = _selectedExcel.FormatOptions?.BlackAndWhite == true;
                this.ViewName = _selectedExcel.ViewName;
                this.IsSchedule = _selectedExcel.IsSchedule;
                this.AddressKey = _selectedExcel.AddressKey;
                this.FilePath = _selectedExcel.FilePath;
                this.XlNgdAddress = _selectedExcel.XlNgdAddress;
                this.GenerateSuppressHeader = _selectedExcel.GenerateSuppressHeader;
                this.SuppressHeaderChoice = _selectedExcel.SuppressHeaderChoice;
                this.TableDetailLevel = _selectedExcel.TableDetailLevel;
                this.ReferenceOnly = _selectedExcel.ReferenceOnly;

                // Worksheets and named ranges are reloaded only for the tier whose integer value
                // is 0. Other tiers keep whatever lists were already set.
                if (this.SelectedTier.AsInt() == 0)
                {
                    // Starts from the shared cache so a missing file still offers regions. An
                    // existing file replaces the cache result with freshly loaded regions.
                    Dictionary<string, List<NamedRangeInfo>> namedRegions = Common.TempExcelNameRngCache;
                    if (this._selectedExcel.FilePath.IsFileExists())
                    {
                        namedRegions = DatabaseManager.LoadNamedRegions(_selectedExcel.FilePath);
                    }

                    if (namedRegions != null)
                    {
                        // An empty result leaves NamedRanges, Sheet and NamedRange unchanged.
                        if (namedRegions.Count > 0)
                        {
                            this.NamedRanges = namedRegions.Select(x => new WorkSheetNamedRegion
                            {
                                WorkSheet = x.Key,
                                NamedRanges = x.Value
                            }).ToList();

                            // Restores the link's worksheet. If that sheet is absent, Sheet
                            // becomes null and the null-conditional chain below leaves NamedRange
                            // null as well.
                            this.Sheet = this.NamedRanges.FirstOrDefault(G => G.WorkSheet == _selectedExcel.XlWorkSheetName);

                            // A link without a named range is matched against Constants.EMPTY.
                            this.NamedRange = this.Sheet?.NamedRanges?.FirstOrDefault(G =>
                                G.RangeName == (_selectedExcel.XlNamedRange?.RangeName ?? Constants.EMPTY));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A locked workbook is recognised only by its message text and reported to the
                // user. Any other failure is just logged, and properties set before the throw keep
                // their values.
                if (exception.Message.Contains("The process cannot access the file"))
                {
                    bool result = Common.ShowMessage(LangDictTG.CannotOpenFile, MessageBoxButtons.OK);
                }
                else
                {
                    GeneralFunction.GetService<ICustomLogger>()?.LogError(exception);
                }
            }
        }

        private void OnGenerateCommand(Window window)
        {
            CopyChanges();
            // Setting DialogResult closes the modally shown window and returns true to its caller.
            window.DialogResult = true;
        }

        internal void CopyChanges()
        {
            // Both variables refer to the same object, so every assignment below changes the
            // caller's link.
            var oldSelectedExcel = this._selectedExcel;

            var newSelectedExcel = this.GetSelectedExcel(this.ViewName);

            oldSelectedExcel.OldXlNgdAddress = oldSelectedExcel.XlNgdAddress;
            // The worksheet GUID is derived from the new address through AsGuid.
            oldSelectedExcel.XlWorkSheetGuid = newSelectedExcel.XlNgdAddress.AsGuid();

            if (oldSelectedExcel.OldXlNgdAddress.EqualsTo(oldSelectedExcel.XlNgdAddress))
            {
                // UpdateState moves to Modified only from None, so a state already set is never
                // overwritten here.
                if (oldSelectedExcel.UpdateState == UpdateStates.None)
                {
                    oldSelectedExcel.UpdateState = UpdateStates.Modified;
                }
            }

            // For schedules, a changed AddressKey also marks the link Modified under the same
            // only-from-None rule.
            if (oldSelectedExcel.IsSchedule.AsInt() == 1)
            {
                if (oldSelectedExcel.AddressKey != newSelectedExcel.AddressKey)
                {
                    if (oldSelectedExcel.UpdateState == UpdateStates.None)
                    {
                        oldSelectedExcel.UpdateState = UpdateStates.Modified;
                    }
                }
            }

            oldSelectedExcel.AddressKey = newSelectedExcel.AddressKey;
            oldSelectedExcel.Discipline = newSelectedExcel.Discipline;
            // ActionType None and Delete are kept. Every other value becomes Update.
            if (oldSelectedExcel.ActionType != ActionTypes.None)
            {
                if (oldSelectedExcel.ActionType != ActionTypes.Delete)
                {
                    oldSelectedExcel.ActionType = ActionTypes.Update;
                }
            }

            // The remaining settings, including FilePath, the chosen named range and the view's
            // name, kind, scale and format, are copied across unconditionally.
            oldSelectedExcel.Comments = newSelectedExcel.Comments;
            oldSelectedExcel.XlWorkSheetName = newSelectedExcel.XlWorkSheetName;
            oldSelectedExcel.XlNamedRange = newSelectedExcel.XlNamedRange;
            oldSelectedExcel.FilePath = newSelectedExcel.FilePath;
            oldSelectedExcel.Description = newSelectedExcel.Description;
            oldSelectedExcel.Tier = newSelectedExcel.Tier;
            oldSelectedExcel.GenerateSuppressHeader = newSelectedExcel.GenerateSuppressHeader;
            oldSelectedExcel.ReferenceOnly = newSelectedExcel.ReferenceOnly;
            oldSelectedExcel.TableDetailLevel = newSelectedExcel.TableDetailLevel;
            oldSelectedExcel.ViewName = newSelectedExcel.ViewName;
            oldSelectedExcel.ImportTypeId = newSelectedExcel.ImportTypeId;
            oldSelectedExcel.XlNgdAddress = newSelectedExcel.XlNgdAddress;
            oldSelectedExcel.ViewScale = newSelectedExcel.ViewScale;
            oldSelectedExcel.FormatOptions = newSelectedExcel.FormatOptions;
        }

        protected override void SetValues(string filePath)
        {
            var namedRegions = DatabaseManager.LoadNamedRegions(filePath);

            // A file with no regions changes nothing, not even FilePath.
            if (namedRegions.Count > 0)
            {
                this.FilePath = filePath;
                this.NamedRanges = namedRegions.Select(x => new WorkSheetNamedRegion
                {
                    WorkSheet = x.Key,
                    NamedRanges = x.Value
                }).ToList();

                // Looks for the link's original worksheet name in the newly loaded file.
                this.Sheet = this.NamedRanges.Find(s => s.WorkSheet == (this._selectedExcel?.XlWorkSheetName ?? Constants.EMPTY));

                if (this.Sheet != null)
                {
                    // Falls back to NamedRangeInfo.Empty, built from the sheet's ranges, when the
                    // old range name is not found.
                    var selectedName = this.Sheet.NamedRanges.Find(s => s.RangeName == (this._selectedExcel.XlNamedRange?.RangeName ?? Constants.EMPTY))
                        ?? NamedRangeInfo.Empty(this.Sheet.NamedRanges);

                    this.NamedRange = selectedName;
                    // The address is reset to the link's stored one rather than taken from the new
                    // file.
                    this.XlNgdAddress = this._selectedExcel.XlNgdAddress;
                    return;
                }

                // Reached only when the new file lacks the original worksheet. At this point
                // FilePath and NamedRanges already point at the new file, while Sheet is null.
                this.ShowWorkSheetMissing(filePath, namedRegions);
            }
        }

        [BindableMethod(nameof(OnPreviewTextInput))]
        public void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Marking the event handled stops text flagged by IsContainsInvalidChar from reaching the
            // input control.
            if (e.Text.IsContainsInvalidChar(false))
            {
                e.Handled = true;
            }
        }

        protected override void DataValidation(string propertyName)
        {
            // The Revit ViewType is produced by casting the integer value of SelectedViewType, so
            // both enums must share numbers.
            var viewType = (ViewType)this.SelectedViewType.AsInt();

            if (propertyName == nameof(this.ViewName))
            {
                // Checks run in order, and the first failure sets its error and returns, skipping
                // base validation. For example, an empty name reports only the null error.
                if (this.ViewName.IsNull())
                {
                    SetErrorByFieldName(propertyName, LangDictTG.MsgTableNameInvalid_Null);
                    return;
                }

                // The duplicate-name message includes the selected view type's description.
                if (this.IsExistingName(this.ViewName))
                {
                    SetErrorByFieldName(propertyName, String.Format(LangDictTG.MsgNameAlreadyExists, this.SelectedViewType.DisplayName));
                    return;
                }

                // Also rejects a name that IsSameLikeView treats as matching the link's XlNdaName
                // for this view type.
                if (viewType.IsSameLikeView(this.ViewName, this._selectedExcel.XlNdaName))
                {
                    SetErrorByFieldName(propertyName, String.Format(LangDictTG.MsgViewTypeNameExists, this.SelectedViewType.DisplayName));
                    return;
                }
            }

            // Other properties, and a ViewName that passes all three checks, go through the base
            // rules.
            base.DataValidation(propertyName);
        }
    }
}
