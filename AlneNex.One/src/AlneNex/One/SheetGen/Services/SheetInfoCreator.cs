/*
 * Creates sheet info objects, choosing the path by the runtime type of the options.
 * CreateFromPlaceholderOptions takes the placeholder path, and any other options build new sheets.
 * Both paths build a SheetTemplate from the source sheet and produce the requested number of
 * sheets. Create then runs every result through setup driven by the options and two
 * parameter-service steps, in that order. Duplicate always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Core.Models;
using AlneNex.One.SheetGen.Core.Services;
using AlneNex.One.SheetGen.Models;
using Support;

namespace AlneNex.One.SheetGen.Services
{
    public partial class SheetInfoCreator : SheetModelCreator<SheetInfo>, ISheetInfoCreator, ISheetModelCreator<SheetInfo>
    {
        public SheetInfoCreator(Document document, ISheetInfoParameterService parameterService, ISheetRenumberingService renumberingService)
            : base(document, parameterService, renumberingService)
        {
        }

        public override IList<SheetInfo> Create(CreateSheetOptions<SheetInfo> createOptions)
        {
            CreateFromPlaceholderOptions placeholderOptions = createOptions as CreateFromPlaceholderOptions;
            IList<SheetInfo> list = placeholderOptions != null ? CreateFromPlaceholder(placeholderOptions) : CreateNewSheets(createOptions);
            foreach (SheetInfo current in list)
            {
                List<SelectionParameter> parametersForSheetInstanceType = ParametersManagerService.Instance.GetParametersForInstanceType<SheetInfo>(SetActionType.Used);
                // Settings from the options are applied before the parameter steps, so those steps
                // see the configured sheet.
                current.Template.PopulateViews = createOptions.PopulateViews; current.Template.KeepLegends = createOptions.KeepLegends; current.Template.KeepSchedules = createOptions.KeepSchedules;
                ParameterService.EnsureAndPopulate(current, parametersForSheetInstanceType);
                ParameterService.UpdateSheetParametersList(current, parametersForSheetInstanceType);
            }
            return list;
        }

        public override IList<SheetInfo> Duplicate(CreateSheetOptions<SheetInfo> createRequest)
        {
            throw new NotSupportedException();
        }

        private IList<SheetInfo> CreateNewSheets(CreateSheetOptions<SheetInfo> createOptions)
        {
            // The lambda captures step and post-increments it. AddRange enumerates the query at
            // once, so the sheets receive steps in creation order; for example, a count of 3
            // passes 1, 2 and 3.
            int step = 1;
            SheetInfo sourceSheet = createOptions.Template as SheetInfo;
            SheetTemplate template = new SheetTemplate { TemplateSheetId = sourceSheet?.SheetId ?? -1, Name = sourceSheet?.Name };
            List<SheetInfo> list = new List<SheetInfo>();
            list.AddRange(Enumerable.Range(0, createOptions.NumberToCreate)
                          .Select(_ => CreateSheetInfo(template, step++, sourceSheet)));
            return list;
        }

        private IList<SheetInfo> CreateFromPlaceholder(CreateFromPlaceholderOptions createOptions)
        {
            PlaceholderSheet placeholder = createOptions.Placeholder;
            SheetInfo sourceSheet = createOptions.Template as SheetInfo;
            // The template ties the source sheet and the placeholder together by their ids, so
            // every sheet in the batch uses the same placeholder.
            SheetTemplate template = new SheetTemplate { TemplateSheetId = sourceSheet?.SheetId ?? -1, PlaceholderId = placeholder.SheetId, Name = sourceSheet?.Name };
            List<SheetInfo> list = new List<SheetInfo>();
            // No step is passed here, unlike CreateNewSheets, so every sheet comes from the same
            // template and placeholder inputs.
            list.AddRange(Enumerable.Range(0, createOptions.NumberToCreate)
                          .Select(_ => CreateSheetFromPlaceholder(template, placeholder)));
            return list;
        }
    }
}
