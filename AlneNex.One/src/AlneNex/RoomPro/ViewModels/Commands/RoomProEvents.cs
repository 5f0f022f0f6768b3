/*
 * The room views tool's work in the document, queued on the add-in's shared external event: making
 * the views of the chosen rooms and spaces in one transaction, and keeping the settings on the
 * project information. Each reports back through its Finished callback when it has run.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.QuickViews.Models.Dto;
using AlneNex.RoomPro.Models;
using AlneNex.RoomPro.Revit;
using Support;

namespace AlneNex.RoomPro.ViewModels.Commands
{
    public class CreateViewsCommand : ExternalEventInfo
    {
        public CreateViewsCommand()
        {
            TransactionName = LangDictQV.CreateTransition;
        }

        public List<ModelSpatialElement> Elements { get; set; } = new();
        public bool CreateCallout { get; set; }
        public bool CreateElevationOrSection { get; set; }
        public SectionAndElevationUserSettings SectionSettings { get; set; }
        public CalloutUserSettings CalloutSettings { get; set; }
        public List<ViewsReport> Reports { get; } = new();
        public Action<CreateViewsCommand> Finished { get; set; }

        public override void Execute(UIApplication app)
        {
            var document = app.ActiveUIDocument.Document;
            var creator = new SpatialElementViewsCreator(document, Reports);
            using (var transaction = new Transaction(document, TransactionName))
            {
                transaction.Start();
                foreach (var element in Elements)
                {
                    try
                    {
                        if (CreateElevationOrSection) creator.CreateSectionsOrElevations(element, SectionSettings);
                        if (CreateCallout) creator.CreateCallout(element, CalloutSettings);
                        element.SaveStoredData();
                    }
                    catch (Exception ex)
                    {
                        Logger?.Log(ex);
                        Reports.Add(new ViewsReport($"{element.Number} {element.Name}".Trim(), LangDictQV.ExternalException, ex.Message));
                    }
                }

                IsSuccess = transaction.Commit() == TransactionStatus.Committed;
            }

            ReportStore.Reports = Reports;
            Finished?.Invoke(this);
        }

        public void Raise() => RaiseOn(this);

        internal static void RaiseOn(ExternalEventInfo eventInfo)
        {
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, eventInfo);
            RevitApplication.EventHandler.Raise();
        }
    }

    public class SaveSettingsCommand : ExternalEventInfo
    {
        public SaveSettingsCommand()
        {
            TransactionName = LangDictQV.SectionElevationSaveConfigTransition;
        }

        public SectionAndElevationUserSettings SectionSettings { get; set; }
        public CalloutUserSettings CalloutSettings { get; set; }
        public Action Finished { get; set; }

        public override void Execute(UIApplication app)
        {
            var document = app.ActiveUIDocument.Document;
            using (var transaction = new Transaction(document, SectionSettings != null ? LangDictQV.SectionElevationSaveConfigTransition : LangDictQV.CallOutSaveConfigTransition))
            {
                transaction.Start();
                if (SectionSettings != null) SectionAndElevationUserSettingsDto.SetEntity(document.ProjectInformation, SectionSettings);
                if (CalloutSettings != null)
                {
                    CalloutUserSettingsDto.SetEntity(document.ProjectInformation, CalloutSettings);
                    CalloutUserSettingsHolder.Settings = CalloutSettings;
                }

                IsSuccess = transaction.Commit() == TransactionStatus.Committed;
            }

            Finished?.Invoke();
        }

        public void Raise() => CreateViewsCommand.RaiseOn(this);
    }
}
