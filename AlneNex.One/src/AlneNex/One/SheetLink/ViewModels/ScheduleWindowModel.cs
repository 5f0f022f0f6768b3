/*
 * Lists the open model's schedules as selectable entries and drives profile save/load, export,
 * preview and element isolation from the schedules picked in the navigator control. The
 * constructor loads every schedule, sorted by name, into viewSchedules. That list stays the full
 * set, while Items is replaced with filtered copies built from it. Parameter changes re-run
 * SetStatus, window selection changes refresh isolation, and navigator context-menu clicks open a
 * view. Each export path reads the navigator's category list, casts it to CategoryCollection,
 * pushes the selected parameters into the header and hands off to a base-class method.
 * CustomDispose removes the subscriptions made in the constructor.
 */
namespace AlneNex.One.SheetLink.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using AlneNex.One.Commons.Enums;
    using AlneNex.One.Commons.Extensions;
    using AlneNex.One.Commons.Helpers;
    using AlneNex.One.Commons.Models;
    using AlneNex.One.Commons.UI.Windows;
    using AlneNex.One.Commons.Utilities;
    using AlneNex.One.Revit.Collectors;
    using AlneNex.One.Revit.Events.Selection;
    using AlneNex.One.SheetLink.Helpers;
    using AlneNex.One.SheetLink.Models;
    using AlneNex.One.SheetLink.Profile;
    using AlneNex.One.SheetLink.UI.Controls;
    using AlneNex.One.UIBehaviours.Extensions;

    /// <summary>
    /// Represents a ViewModel for the Schedule window.
    /// </summary>
    public sealed class ScheduleWindowModel : CategoryBaseModel
    {
        /// <summary>
        /// Supplies both the navigator holding the picked schedules and the parameters model.
        /// CustomDispose sets it to null, so no member that reads it may run after disposal.
        /// </summary>
        private ScheduleWindow scheduleList;
        /// <summary>
        /// Full sorted schedule list built once at construction. Every filtered Items collection is
        /// rebuilt from it, so it is never narrowed itself.
        /// </summary>
        private ObservableCollection<ICategoryModel> viewSchedules;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleWindowModel"/> class.
        /// </summary>
        /// <param name="uidoc">The active document instance.</param>
        /// <param name="parent">The parent window.</param>
        /// <param name="userControl">The associated Schedule window.</param>
        public ScheduleWindowModel(UIDocument uidoc, Window parent, ScheduleWindow userControl) : base(uidoc, parent)
        {
            this.viewSchedules = new ObservableCollection<ICategoryModel>(this.GetSchedules(uidoc.Document));
            this.Items = this.viewSchedules;
            this.scheduleList = userControl;
            // The cast throws InvalidCastException if the control's parameters model is not a
            // RevitParametersModel.
            this.ParametersModel = (RevitParametersModel)this.scheduleList.ParametersModel;
            this.ParametersModel.ParametersChanged += this.SetStatus;

            // Called once here so the status text is filled before the first ParametersChanged
            // event arrives.
            this.SetStatus();
            // Subscribes on the parent window. CustomDispose unsubscribes through
            // GetCurrentWindow, so that window must be this same parent for the handler to be
            // removed.
            parent.SubscribeSelectionChanged(this.OnSelectionChanged);
            userControl.Navigator.ContextMenuClicked += this.OpenView;
        }

        private void OnSelectionChanged(object sender, EventArgs args)
        {
            // Takes a snapshot of all Items, not only the picked ones, so EnableIsolation gets a
            // fixed list rather than the live collection.
            var items = this.Items is null ? null : this.Items.ToList();
            this.EnableIsolation(items!);
        }

        /// <summary>
        /// Event trigger when Elements Category selection changed.
        /// </summary>
        [BindableMethod("CategorySelectionChanged")]
        public void CategorySelectionChanged()
        {
            // Parameter de-duplication runs first, then the category status is recomputed from the
            // navigator's current list.
            this.ParametersModel.RemoveDuplicate(false);
            this.SetElementsCategoryStatus(this.scheduleList.Navigator.GetCategoryList());
        }

        /// <summary>
        /// Open the specified View.
        /// </summary>
        /// <param name="viewName">The specified View name that need to be opened.</param>
        public void OpenView(string viewName)
        {
            // TryOpenView looks the name up among schedule views only. If it returns false, the
            // user sees a not-found message, and isolation is still refreshed afterwards.
            bool isViewSchedule = ActiveDocument.TryOpenView(ViewType.Schedule, viewName);
            if (!isViewSchedule)
            {
                bool isSuccess = ShowMessage.Show(RevitPublicResources.ViewNotFoundDes!, this.GetCurrentWindow()!, MessageBoxButtons.OK);
            }

            var items = this.Items is null ? null : this.Items.ToList();
            this.EnableIsolation(items!);
        }

        /// <summary>
        /// Occurs when Elements Option is changed.
        /// </summary>
        public override void ElementsOptionChanged()
        {
            try
            {
                // Items is always replaced with a new collection. SheetOnly and any unlisted
                // filter value both yield every schedule. ActiveViewOnly keeps only entries whose
                // element category equals the active view's id value. For example, an active view
                // id of 1234 keeps only entries whose GetElementsCategory returns 1234.
                this.Items = this.ElementFilter switch
                {
                    (int)ElementFilters.SheetOnly => new ObservableCollection<ICategoryModel?>(
                        this.viewSchedules),
                    (int)ElementFilters.ActiveViewOnly => new ObservableCollection<ICategoryModel?>(
                        this.viewSchedules.Where(this.LinkedViewFilter)),
                    _ => new ObservableCollection<ICategoryModel?>(this.viewSchedules),
                };

                this.SetElementsCategoryStatus(this.Items);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed. If the switch throws, Items keeps its
                // previous value; if the status update throws, Items has already been replaced.
                ExceptionLogger.LogException(SheetLinkContext.GetApplication(), ex);
            }
        }

        /// <summary>
        /// Get Profile changed command.
        /// </summary>
        public CommandBase<ProfileUserControl> ProfileChangedCommand
        {
            get
            {
                // Each read of the property builds a fresh command wrapping ProfileChanged, with
                // null as the second argument.
                return new CommandBase<ProfileUserControl>(
                    this.ProfileChanged,
                    null);
            }
        }

        /// <summary>
        /// Triggers on profile changed.
        /// </summary>
        /// <param name="profileControl">The currently selected profile.</param>
        public void ProfileChanged(ProfileUserControl profileControl)
        {
            // Clears the navigator and parameter values before the profile is applied.
            // IsChangingFromDropDown is set before ExportFiles and SaveFolder are assigned.
            // Casting a null ExportFiles to int throws InvalidOperationException.
            this.Reset();
            TemplateInfo currentTemplate = profileControl.GetCurrentProfile()!;
            this.IsChangingFromDropDown = true;
            this.ExportFiles = (int)currentTemplate.ExportFiles!;
            this.SaveFolder = currentTemplate.ExportFolder;
            this.ParseTemplate(currentTemplate);
            // Refreshed last so the navigator shows the selections ParseTemplate made.
            this.scheduleList.Navigator.Refresh();
        }

        /// <summary>
        /// Set the profile's category and parameters selection value.
        /// </summary>
        /// <param name="currentTemplate">The currently selected profile.</param>
        private void ParseTemplate(TemplateInfo currentTemplate)
        {
            this.Reset();

            // The navigator list is emptied, when present, before being refilled from the
            // profile's saved ids.
            this.scheduleList.Navigator.GetCategoryList()?.Clear();

            // Saved ids are matched against the current Items, not viewSchedules. Schedules hidden
            // by the element filter, or no longer in the model, are skipped without notice.
            foreach (long schedule in currentTemplate.SelectedCategories!)
            {
                // The saved long id is narrowed to int before it is compared with each entry's
                // element id value.
                int categoryId = (int)schedule;
                var item = this.Items.FirstOrDefault(x => x.GetElementIdValue() == categoryId);
                if (item is not null)
                {
                    // Each match is flagged as selected, selected in the navigator and added to
                    // its list, so status and export see the same set.
                    item.IsSelected = true;
                    this.scheduleList.Navigator.SelectCategory(item);
                    this.scheduleList.Navigator.GetCategoryList().Add(item);
                }
            }

            this.SetElementsCategoryStatus(this.scheduleList.Navigator.GetCategoryList());

            // The saved parameter choices are applied, by name, to the fields the profile's
            // schedules offer; a field the profile does not name keeps its default.
            foreach (ParamExportInfo savedParameter in currentTemplate.SelectedParameters!)
            {
                var parameter = this.ParametersModel.GetSharedParamGuids().FirstOrDefault(x => x.Name == savedParameter.ParameterName);
                if (parameter is null)
                {
                    continue;
                }

                if (savedParameter.ShouldAssigned)
                {
                    this.ParametersModel.Select(parameter);
                }
                else
                {
                    this.ParametersModel.Unselect(parameter);
                }
            }

            this.SetStatus();
        }

        /// <summary>
        /// Triggers on adding new profile.
        /// </summary>
        /// <param name="profileControl">The profile control item.</param>
        [BindableMethod("AddProfile")]
        public void AddProfile(ProfileUserControl profileControl)
        {
            this.AssignDataToProfile(profileControl);
        }

        /// <summary>
        /// Triggers on updating the current profile.
        /// </summary>
        /// <param name="profileControl">The profile control item.</param>
        [BindableMethod("SaveProfile")]
        public void SaveProfile(ProfileUserControl profileControl)
        {
            this.AssignDataToProfile(profileControl);
        }

        /// <summary>
        /// Set the profile's category and parameters selection value.
        /// </summary>
        /// <param name="profileControl">The profile selection data source.</param>
        private void AssignDataToProfile(ProfileUserControl profileControl)
        {
            // A fresh profile is always passed to AddNewSetting. When viewSchedules is null, that
            // profile carries no categories or parameters.
            TemplateInfo dataProfile = new ();
            if (this.viewSchedules is not null)
            {
                // The profile's element category filter is taken from the first schedule in the
                // full list.
                if (this.viewSchedules.Count > 0)
                {
                    dataProfile.ElementsCategoryFilter = this.viewSchedules[0].GetElementsCategory();
                }

                List<CategoryCollection>? selectedCollections = this.scheduleList.Navigator.GetCategoryList()?
                    .Cast<CategoryCollection>().ToList();
                // Stores the CategoryCollection Ids, which are the element id values set in
                // GetSchedules; ParseTemplate matches them back the same way.
                dataProfile.SelectedCategories = selectedCollections?.Select(x => x.Id).ToList();
                // Every shared parameter is saved, not only the selected ones. ShouldAssigned
                // records the selection, and IsHidden stores the inverse of IsVisible.
                dataProfile.SelectedParameters = this.ParametersModel.GetSharedParamGuids()
                   .Select(x => new ParamExportInfo(
                   ParameterName: x.Name,
                   ParameterValue: x.Value,
                   ShouldAssigned: x.IsSelected,
                   IsHidden: !x.IsVisible,
                   IsReadOnly: x.IsReadOnly)).ToList();
            }

            profileControl.AddNewSetting(dataProfile);
        }

        /// <inheritdoc/>
        public override void SetStatus()
        {
            var selectedParameters = this.ParametersModel.GetSelectedSharedParamGuids();
            // Export is enabled only when at least one shared parameter is selected; a null result
            // counts as none.
            bool isParameterIsSelected = selectedParameters is not null && selectedParameters.Count > 0;

            this.ParameterSelectionStatus = isParameterIsSelected;

            // The first count is the number of selected Items and the second is the number of
            // selected parameters. With 3 schedules and 5 parameters picked, the text reads
            // "<SelectedParameters> 3 | <TotalParameters> 5".
            this.ParameterStatus = $"{RevitPublicResources.SelectedParameters} " +
                                   $"{this.Items?.Count(x => x.IsSelected)} | " +
                                   $"{RevitPublicResources.TotalParameters} " +
                                   $"{this.ParametersModel.GetSelectedSharedParamGuids()?.Count}";
        }

        /// <summary>
        /// Gets the schedules of the specified document, ordered by name.
        /// </summary>
        /// <param name="doc">The document to read the schedules from.</param>
        /// <returns>The schedules as category collections.</returns>
        public List<CategoryCollection> GetSchedules(Document doc)
        {
            var result = new List<CategoryCollection>();
            // A null or empty result produces an empty list rather than an error.
            var schedule = doc.GetViewSchedules();

            if (schedule is not null && schedule.Count > 0)
            {
                foreach (Element e in schedule)
                {
                    // Every entry starts unselected and read-only, with a null element category.
                    // Its Id is the schedule's element id value.
                    CategoryCollection category =
                        new ()
                        {
                            Id = e.Id.GetValue(),
                            CategoryName = e.Name,
                            ElementsCategory = null,
                            IsSelected = false,
                            IsReadOnly = true,
                        };

                    result.Add(category);
                }
            }

            // Sorting by name happens after collection, so entries appear alphabetically whatever
            // order the document returns.
            return result.OrderBy(x => x.CategoryName).ToList();
        }

        /// <inheritdoc/>
        public override void OnExportClicked()
        {
            if (this.scheduleList.Navigator.GetCategoryList() is not null)
            {
                List<CategoryCollection>? selectedSchedule =
                    this.scheduleList.Navigator.GetCategoryList()!.Cast<CategoryCollection>().ToList();

                // Export stops if the user declines the template warning.
                if (!this.IsOverWriteSchIfExist(selectedSchedule))
                {
                    return;
                }

                this.ExportSchedule();
            }
        }

        /// <inheritdoc/>
        public override void ExportToExcel(IExportOption exportOption)
        {
            ExceptionLogger.LogMethodEntry(SheetLinkContext.GetApplication());

            if (this.scheduleList.Navigator.GetCategoryList() is not null)
            {
                var categories = this.scheduleList.Navigator.GetCategoryList()!.ToList();
                // Excel settings are built before branching. The last argument is true only for
                // the non-database layout.
                exportOption.ExcelSettings = ExcelSettingsFactory.Create(this.GetExportableSeries(categories), false, !exportOption.ShouldWriteAsDatabaseSheet());
                var schedules = categories.Cast<CategoryCollection>().ToList();

                if (exportOption.ShouldWriteAsDatabaseSheet())
                {
                    // The progress bar restarts at zero with one step per schedule.
                    this.ActiveProgressBar.IsVisible = true;
                    this.ActiveProgressBar.ProgressDone(0);
                    this.ActiveProgressBar.SetMaximum(schedules.Count);
                    // Input validation must pass, and the spreadsheet must then be produced,
                    // before ValidateToExport receives the file location and open option.
                    if (this.ParameterInputValidationOnImport(schedules, exportOption))
                    {
                        if (ExportUtils.TryGetViewSchedulesSpreadsheet(
                                this.GetApplication(),
                                schedules,
                                this.GetApplication().ActiveAddInId,
                                this.ActiveDocument.Document,
                                exportOption,
                                this.ActiveProgressBar.ShowProgress))
                        {
                            this.ValidateToExport(exportOption.FileLocation(), exportOption.OpenFileOption());
                        }
                    }
                }
                else
                {
                    // The selected parameters are written into the header before the data, so the
                    // written columns match the selection.
                    this.ParametersModel.AddSelectedParametersToHeader(this.ParametersModel.GetSelectedSharedParamGuids());
                    this.WriteSelectedData(schedules, exportOption);
                }
            }

            ExceptionLogger.LogMethodExit(SheetLinkContext.GetApplication());
        }

        private bool IsOverWriteSchIfExist(List<CategoryCollection>? allHeader)
        {
            bool result = false;

            // A warning is only possible when the document has at least one data storage element.
            if (this.ActiveDocument.Document.GetDataStorageElements()?.Count > 0)
            {
                foreach (CategoryCollection category in allHeader)
                {
                    // Ids that do not resolve to a ViewSchedule are skipped. Otherwise result
                    // takes each schedule's IsTemplate value, and the loop stops at the first
                    // template.
                    ViewSchedule schedule = this.ActiveDocument.Document.GetElement(new ElementId(category.Id)) as ViewSchedule;
                    if (schedule is not null)
                    {
                        result = schedule.IsTemplate;
                        if (result)
                        {
                            break;
                        }
                    }
                }
            }

            if (result)
            {
                // The user's answer is returned, so declining the overwrite prompt cancels the
                // caller's export or preview.
                return ShowMessage.Show(Ex.AlneNexOne_SheetLink_ScheduleWindowModel_IsOverWriteSchIfExist, this.GetCurrentWindow()!, 400, MessageBoxButtons.YesNo);
            }

            // With no template among the selection, the caller proceeds without a prompt.
            return true;
        }

        /// <inheritdoc/>
        public override void ExportToDrive(IExportOption exportOption)
        {
            if (this.scheduleList.Navigator.GetCategoryList() is not null)
            {
                var categories = this.scheduleList.Navigator.GetCategoryList()!.ToList();
                this.ParametersModel.AddSelectedParametersToHeader(this.ParametersModel.GetSelectedSharedParamGuids());
                // The exportable series is attached to the option after the header has been
                // updated and before the drive upload starts.
                exportOption.ExportableSeries = this.GetExportableSeries(categories);
                this.ExportToDrive(categories.Cast<CategoryCollection>().ToList(), exportOption);
            }
        }

        /// <inheritdoc/>
        public override void ExportToMorta(IExportOption exportOption)
        {
            if (this.scheduleList.Navigator.GetCategoryList() is not null)
            {
                List<CategoryCollection>? schedules =
                    this.scheduleList.Navigator.GetCategoryList()!.Cast<CategoryCollection>().ToList();
                // As with the drive export, the header is filled before the schedules are handed
                // to the ExportToMorta overload.
                this.ParametersModel.AddSelectedParametersToHeader(this.ParametersModel.GetSelectedSharedParamGuids());
                this.ExportToMorta(schedules, exportOption);
            }
        }

        /// <inheritdoc/>
        public override void Reset()
        {
            // Clears the navigator categories and parameter values. ProfileChanged and
            // ParseTemplate rely on this before applying a profile.
            this.scheduleList.Navigator.ResetCategories();
            this.scheduleList.ParametersModel.ResetValue();
        }

        /// <summary>
        /// Shows the preview of the selected schedules.
        /// </summary>
        /// <param name="showPreview">The callback that shows the preview.</param>
        public void GetData(Delegate showPreview)
        {
            if (this.scheduleList.Navigator.GetCategoryList() is not null)
            {
                List<CategoryCollection>? schedules =
                    this.scheduleList.Navigator.GetCategoryList()!.Cast<CategoryCollection>().ToList();

                // The preview is gated by the same template prompt as export.
                if (!this.IsOverWriteSchIfExist(schedules))
                {
                    return;
                }

                this.ParametersModel.AddSelectedParametersToHeader(this.ParametersModel.GetSelectedSharedParamGuids());
                this.GetPreview(schedules, showPreview, $"{RevitPublicResources.ElementReadyExport!}");
            }
        }

        /// <inheritdoc/>
        public override void EnableIsolateElements()
        {
            // Unlike OnSelectionChanged, only the navigator's list is passed, not every entry in
            // Items.
            var schedules = this.scheduleList.Navigator.GetCategoryList()?.ToList();
            this.EnableIsolation(schedules!);
        }

        /// <inheritdoc/>
        public override void Isolate()
        {
            // Selected navigator entries are expanded into the ids of their elements, which are
            // isolated in the active view.
            this.Isolate(
                this.ActiveDocument.ActiveView,
                this.GetCurrentWindow()!,
                this.scheduleList.Navigator.GetCategoryList()!.Where(x => x.IsSelected).SelectMany(x => x.GetElements().Select(e => e.Id)).ToList());
        }

        /// <inheritdoc/>
        public override void SectionBox()
        {
            // Passes the elements of the selected entries themselves, rather than their ids.
            this.SetSectionBox(
                this.scheduleList.Navigator.GetCategoryList()!
                    .Where(x => x.IsSelected)
                    .SelectMany(x => x.GetElements()).ToList());
        }

        /// <inheritdoc/>
        public override void CustomDispose()
        {
            // The ParametersChanged and selection handlers are removed before scheduleList is
            // cleared; UnregisterEvents runs last.
            this.viewSchedules = null!;
            this.ParametersModel.ParametersChanged -= this.SetStatus;
            this.GetCurrentWindow()!.UnsubscribeSelectionChanged(this.OnSelectionChanged);
            this.scheduleList = null;
            this.UnregisterEvents();
        }

        private bool LinkedViewFilter(ICategoryModel category)
        {
            // Compares the entry's element category value with the active view's id value, as used
            // by the ActiveViewOnly filter.
            return category.GetElementsCategory() == this.ActiveDocument.ActiveView.Id.GetValue();
        }
    }
}
