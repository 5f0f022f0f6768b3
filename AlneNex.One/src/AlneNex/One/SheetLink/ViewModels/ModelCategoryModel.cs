/*
 * Connects the model-category picker and parameter list controls to shared category logic, which
 * loads, saves and reports on profiles and drives export, isolation and section boxes. A profile
 * load clears the current choice and restores alignment and visibility options. It then reselects
 * the saved categories, refreshes the parameters those categories offer, and moves the matching
 * parameters into the selected list. Saving reads the same two lists back into a template. Status
 * text and isolate availability are recomputed whenever the parameter collection or the category
 * selection changes. The constructor's event subscriptions are undone in CustomDispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetLink.Profile;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.UI.Controls;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.SheetLink.ViewModels;

public sealed class ModelCategoryModel : CategoryBaseModel
{
    /// <summary>
    /// Holds the category and parameter lists that every member reads; it is set to null on
    /// dispose, so nothing may use it after that.
    /// </summary>
    private ModelCategories categoriesControl;
    public ModelCategoryModel(UIDocument uidoc, Window parent, ModelCategories userControl) : base(uidoc, parent, MainWindowModel.Instance)
    {
        categoriesControl = userControl;
        ParametersModel = new RevitParametersModel(categoriesControl.ParametersList);
        // Any add or remove in the parameter collection recomputes the status line.
        ParametersModel.ParametersChanged += SetStatus;
        EnableIsolateElements();
        parent.Closed += OnParentClosed;
    }

    /// <summary>
    /// Recomputes isolate availability from the categories still chosen when the owning window
    /// closes.
    /// </summary>
    private void OnParentClosed(object sender, EventArgs e)
    {
        EnableIsolation(categoriesControl.CategoriesList.ModelCategories?.ToList());
    }

    [BindableMethod("CategorySelectionChanged")]
    public void CategorySelectionChanged()
    {
        SetElementsCategoryStatus(categoriesControl.CategoriesList.ModelCategories);
    }

    /// <summary>
    /// Each read builds a new command object around ProfileChanged, with no can-execute check.
    /// </summary>
    public CommandBase<ProfileUserControl> ProfileChangedCommand => new(ProfileChanged, null);

    public void ProfileChanged(ProfileUserControl profileControl)
    {
        ExceptionLogger.LogMethodEntry(SheetLinkContext.GetApplication());
        // Clearing first keeps parameters from an earlier profile out of the newly loaded
        // selection.
        ParametersModel.ResetValue();
        TemplateInfo style = TemplateInfo.Deserialize(profileControl.ProfileContent);
        IsProfileLoaded = true;
        AlignmentMode = style.AlignmentMode;
        OnlyVisibleValue = style.OnlyVisibleValue;
        AddSelectedCategoryAndParams(profileControl.SelectedProfile, style);
        categoriesControl.CategoriesList.UpdateControls();
        ExceptionLogger.LogMethodExit(SheetLinkContext.GetApplication());
    }

    private void AddSelectedCategoryAndParams(Profile.Profile profile, TemplateInfo template)
    {
        ExceptionLogger.LogMethodEntry(SheetLinkContext.GetApplication());
        // ModelCategories is rebuilt from the template, so categories picked by hand before the
        // load are dropped.
        categoriesControl.CategoriesList.ModelCategories?.Clear();
        List<ProfileReport> list = new List<ProfileReport>();
        foreach (long item in template.SelectedCategories)
        {
            int categoryId = (int)item;
            // Saved ids are stored as long and matched after narrowing to int; ids with no grouped
            // category are skipped without a report.
            ICategoryModel categoryModel = Items.FirstOrDefault(J => J.Id == categoryId);
            if (categoryModel != null)
            {
                categoryModel.IsSelected = true;
                categoriesControl.CategoriesList.ModelCategories.Add(categoryModel);
            }
        }
        // Refreshes the available parameters from the categories just selected, so the matching
        // below sees only their parameters.
        CategorySelectionChanged();
        // This snapshot is taken before the loop, so a parameter moved out of Parameters can still
        // be found again later in the loop.
        List<RevitParameter> revitParameters = ParametersModel.Parameters.Cast<RevitParameter>().ToList();
        foreach (ParamExportInfo savedParameter in template.SelectedParameters)
        {
            // The match uses the saved kind and name: it collects the available names of that kind
            // equal to the saved name and takes the first snapshot parameter of that kind with one
            // of those names.
            List<string> names = ParametersModel.Parameters.Where(J => J.Kind == savedParameter.PKind && J.Name == savedParameter.PName).Select(J => J.Name).ToList();
            RevitParameter revitParameter = revitParameters.FirstOrDefault(X => X.Kind == savedParameter.PKind && names.Contains(X.Name));
            if (revitParameter != null)
            {
                // Guards against adding the same snapshot parameter twice when several saved
                // entries share a kind and name.
                if (ParametersModel.SelectedParameters.FirstOrDefault(X => X == revitParameter) == null)
                {
                    ParametersModel.SelectedParameters.Add(revitParameter);
                    ParametersModel.Parameters.Remove(revitParameter);
                }
            }
            else
            {
                // One error row per saved parameter with no available parameter of its kind and
                // name, naming it and the profile.
                ProfileReport profileReport = new ProfileReport();
                profileReport.Title = savedParameter.PName;
                profileReport.ReportState = ReportStates.Error;
                profileReport.Info = string.Format(Localization.ParameterNotFoundMessage, savedParameter.PName, profile.Name);
                list.Add(profileReport);
            }
        }
        EnableIsolateElements();
        ShowReport(list);
        ExceptionLogger.LogMethodExit(SheetLinkContext.GetApplication());
    }

    /// <summary>
    /// Adding and saving a profile both build the template the same way; what differs is left to
    /// the profile control.
    /// </summary>
    [BindableMethod("AddProfile")]
    public void AddProfile(ProfileUserControl profileControl)
    {
        SaveTemplate(profileControl);
    }

    [BindableMethod("SaveProfile")]
    public void SaveProfile(ProfileUserControl profileControl)
    {
        SaveTemplate(profileControl);
    }

    private void SaveTemplate(ProfileUserControl profileControl)
    {
        TemplateInfo template = new TemplateInfo();
        List<CategoryCollection> categories = categoriesControl.CategoriesList.ModelCategories?.Cast<CategoryCollection>().ToList();
        template.SelectedCategories = categories?.Select(X => (long)X.Id).ToList();
        // CollId is taken from the parameter's first category, so each selected parameter needs at
        // least one category.
        template.SelectedParameters = ParametersModel.SelectedParameters.Cast<RevitParameter>().Select(Y => new ParamExportInfo
        {
            CollId = Y.Category.First().Id,
            PKind = Y.Kind,
            PName = Y.Name,
            PId = Y.Id,
            Level = 0
        }).ToList();
        template.AlignmentMode = AlignmentMode;
        template.OnlyVisibleValue = OnlyVisibleValue;
        profileControl.SaveTemplate(template);
    }

    public override void SetStatus()
    {
        // IsUsed is true only when at least one parameter is checked; a null collection yields
        // false.
        ParameterSelectionStatus = ParametersModel.GetSelectedSharedParamGuids()?.Count > 0;
        // The status line joins three counts: selected grouped categories, all listed parameters
        // and checked parameters.
        string[] array = new string[7];
        array[0] = "پارامترهای انتخابی شما - ";
        array[1] = $" {Items?.Count(F => F.IsSelected)} | ";
        array[2] = "پارامترهای تعریف شده - ";
        array[3] = $" {ParametersModel.Parameters?.Count}";
        array[4] = " | ";
        array[5] = "پارامترهای انتخابی موجود - ";
        array[6] = $" {ParametersModel.GetSelectedSharedParamGuids()?.Count}";
        ParameterStatus = string.Concat(array);
    }

    public override void ExportToExcel(IExportOption exportOption)
    {
        ExceptionLogger.LogMethodEntry(SheetLinkContext.GetApplication());
        // With no category list, nothing is exported and the option is left unchanged.
        if (categoriesControl.CategoriesList.ModelCategories != null)
        {
            List<ICategoryModel> categories = categoriesControl.CategoriesList.ModelCategories.ToList();
            // The same export data feeds the prepared spreadsheet payload and is then passed on
            // with the categories to GetExcel.
            exportOption.ExcelSettings = ExcelSettingsFactory.Create(GetExportableSeries(categories), false, true);
            WriteSelectedData(categories.Cast<CategoryCollection>().ToList(), exportOption);
        }
        ExceptionLogger.LogMethodExit(SheetLinkContext.GetApplication());
    }

    public override void ExportToDrive(IExportOption exportOption)
    {
        ExceptionLogger.LogMethodEntry(SheetLinkContext.GetApplication());
        if (categoriesControl.CategoriesList.ModelCategories != null)
        {
            List<ICategoryModel> categories = categoriesControl.CategoriesList.ModelCategories.ToList();
            exportOption.ExportableSeries = GetExportableSeries(categories);
            ExportToDrive(categories.Cast<CategoryCollection>().ToList(), exportOption);
        }
        ExceptionLogger.LogMethodExit(SheetLinkContext.GetApplication());
    }

    public override void ExportToMorta(IExportOption exportOption)
    {
    }

    public override void Reset()
    {
        categoriesControl.CategoriesList.Reset();
        categoriesControl.ParametersList.Clear();
    }

    public void GetData(Delegate showPreview)
    {
        if (categoriesControl.CategoriesList.ModelCategories != null)
        {
            List<ICategoryModel> categories = categoriesControl.CategoriesList.ModelCategories.ToList();
            // An empty string is passed as the last argument to CollectData.
            GetPreview(categories.Cast<CategoryCollection>().ToList(), showPreview, "");
        }
    }

    public override void EnableIsolateElements()
    {
        EnableIsolation(categoriesControl.CategoriesList.ModelCategories?.ToList());
    }

    public override void Isolate()
    {
        // Only categories still marked selected contribute their element ids to the isolation in
        // the active view.
        Isolate(ActiveDocument.ActiveView, GetCurrentWindow(), categoriesControl.CategoriesList.ModelCategories
            .Where(X => X.IsSelected)
            .SelectMany(X => X.GetElements().Select(E => E.Id))
            .ToList());
    }

    public override void SectionBox()
    {
        SetSectionBox(categoriesControl.CategoriesList.ModelCategories
            .Where(X => X.IsSelected)
            .SelectMany(X => X.GetElements())
            .ToList());
    }

    public override void CustomDispose()
    {
        // Unsubscribing both handlers before nulling categoriesControl keeps a later collection
        // change or window close from reaching this instance.
        RevitParametersModel revitParameter = ParametersModel;
        revitParameter.ParametersChanged -= SetStatus;
        GetCurrentWindow().Closed -= OnParentClosed;
        categoriesControl = null;
        UnregisterEvents();
    }
}
