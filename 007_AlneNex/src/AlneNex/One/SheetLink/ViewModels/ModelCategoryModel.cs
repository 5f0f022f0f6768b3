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
        ParametersModel.CollectionChanged += SetStatus;
        EnableIsolateElements();
        parent.Closed += OnParentClosed;
    }

    /// <summary>
    /// Recomputes isolate availability from the categories still chosen when the owning window
    /// closes.
    /// </summary>
    private void OnParentClosed(object sender, EventArgs e)
    {
        UpdateIsolateElements(categoriesControl.CategoriesList.ModelCategories?.ToList());
    }

    [BindableMethod("CategorySelectionChanged")]
    public void CategorySelectionChanged()
    {
        UpdateCategorySelection(categoriesControl.CategoriesList.ModelCategories);
    }

    /// <summary>
    /// Each read builds a new command object around ProfileChanged, with no can-execute check.
    /// </summary>
    public CommandBase<ProfileUserControl> ProfileChangedCommand => new(ProfileChanged, null);

    public void ProfileChanged(ProfileUserControl profileControl)
    {
        Logger.Instance.Start();
        // Clearing first keeps parameters from an earlier profile out of the newly loaded
        // selection.
        ClearParams();
        TemplateInfo style = TemplateInfo.Deserialize(profileControl.ProfileContent);
        IsProfileLoaded = true;
        AlignmentMode = style.AlignmentMode;
        OnlyVisibleValue = style.OnlyVisibleValue;
        AddSelectedCategoryAndParams(profileControl.SelectedProfile, style);
        categoriesControl.CategoriesList.UpdateControls();
        Logger.Instance.Stop();
    }

    private void AddSelectedCategoryAndParams(Profile.Profile profile, TemplateInfo template)
    {
        Logger.Instance.Start();
        // ModelCategories is rebuilt from the template, so categories picked by hand before the
        // load are dropped.
        categoriesControl.CategoriesList.ModelCategories?.Clear();
        List<ProfileReport> list = new List<ProfileReport>();
        foreach (long item in template.CategoryIds)
        {
            int categoryId = (int)item;
            // Saved ids are stored as long and matched after narrowing to int; ids with no grouped
            // category are skipped without a report.
            ICategoryModel categoryModel = GroupedCategoryModels.FirstOrDefault(J => J.Id == categoryId);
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
        foreach (ParamExportInfo item2 in template.Parameters)
        {
            // The match uses only the kind: it collects every available name of the saved kind and
            // takes the first snapshot parameter with one of those names. The saved name appears
            // only in the error report.
            List<string> names = ParametersModel.Parameters.Where(J => J.Kind == item2.PKind).Select(J => J.Name).ToList();
            RevitParameter revitParameter = revitParameters.FirstOrDefault(X => names.Contains(X.Name));
            if (revitParameter != null)
            {
                // Guards against adding the same snapshot parameter twice when several saved
                // entries share a kind.
                if (ParametersModel.SelectedParameters.FirstOrDefault(X => X == revitParameter) == null)
                {
                    ParametersModel.SelectedParameters.Add(revitParameter);
                    ParametersModel.Parameters.Remove(revitParameter);
                }
            }
            else
            {
                // One error row per saved parameter with no available parameter of its kind,
                // naming it and the profile.
                ProfileReport profileReport = new ProfileReport();
                profileReport.Title = item2.PName;
                profileReport.State = ReportStates.Error;
                profileReport.Info = string.Format(Localization.ParameterNotFoundMessage, item2.PName, profile.Name);
                list.Add(profileReport);
            }
        }
        EnableIsolateElements();
        ShowReport(list);
        Logger.Instance.Stop();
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
        template.CategoryIds = categories?.Select(X => (long)X.Id).ToList();
        // CollId is taken from the parameter's first category, so each selected parameter needs at
        // least one category.
        template.Parameters = ParametersModel.SelectedParameters.Cast<RevitParameter>().Select(Y => new ParamExportInfo
        {
            CollId = Y.Category.First().Id,
            PKind = Y.Kind,
            PName = Y.Name,
            PId = Y.ParameterId,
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
        IsUsed = ParametersModel.CheckedParameters?.Count > 0;
        // The status line joins three counts: selected grouped categories, all listed parameters
        // and checked parameters.
        string[] array = new string[7];
        array[0] = "پارامترهای انتخابی شما - ";
        array[1] = $" {GroupedCategoryModels?.Count(F => F.IsSelected)} | ";
        array[2] = "پارامترهای تعریف شده - ";
        array[3] = $" {ParametersModel.Parameters?.Count}";
        array[4] = " | ";
        array[5] = "پارامترهای انتخابی موجود - ";
        array[6] = $" {ParametersModel.CheckedParameters?.Count}";
        SetTextStatus(string.Concat(array));
    }

    public override void ExportToExcel(IExportOption exportOption)
    {
        Logger.Instance.Start();
        // With no category list, nothing is exported and the option is left unchanged.
        if (categoriesControl.CategoriesList.ModelCategories != null)
        {
            List<ICategoryModel> categories = categoriesControl.CategoriesList.ModelCategories.ToList();
            // The same export data feeds the prepared spreadsheet payload and is then passed on
            // with the categories to GetExcel.
            exportOption.ExcelData = ExportHelper.Prepare(GetExportData(categories), false, true);
            GetExcel(categories.Cast<CategoryCollection>().ToList(), exportOption);
        }
        Logger.Instance.Stop();
    }

    public override void ExportToDrive(IExportOption exportOption)
    {
        Logger.Instance.Start();
        if (categoriesControl.CategoriesList.ModelCategories != null)
        {
            List<ICategoryModel> categories = categoriesControl.CategoriesList.ModelCategories.ToList();
            exportOption.DriveData = GetExportData(categories);
            GetDrive(categories.Cast<CategoryCollection>().ToList(), exportOption);
        }
        Logger.Instance.Stop();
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
            CollectData(categories.Cast<CategoryCollection>().ToList(), showPreview, "");
        }
    }

    public override void EnableIsolateElements()
    {
        UpdateIsolateElements(categoriesControl.CategoriesList.ModelCategories?.ToList());
    }

    public override void Isolate()
    {
        // Only categories still marked selected contribute their element ids to the isolation in
        // the active view.
        IsolateElements(ActiveDocument.ActiveView, ParentWindow, categoriesControl.CategoriesList.ModelCategories
            .Where(X => X.IsSelected)
            .SelectMany(X => X.Source.Elements.Select(E => E.Id))
            .ToList());
    }

    public override void SectionBox()
    {
        CreateSectionBox(categoriesControl.CategoriesList.ModelCategories
            .Where(X => X.IsSelected)
            .SelectMany(X => X.Source.Elements)
            .ToList());
    }

    public override void CustomDispose()
    {
        // Unsubscribing both handlers before nulling categoriesControl keeps a later collection
        // change or window close from reaching this instance.
        RevitParametersModel revitParameter = ParametersModel;
        revitParameter.CollectionChanged -= SetStatus;
        ParentWindow.Closed -= OnParentClosed;
        categoriesControl = null;
        ReleaseResources();
    }
}
