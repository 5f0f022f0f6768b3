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
            List<SelectionParameter> parametersForSheetInstanceType = mib.bumk(ParametersManagerService.dgpu);
            List<PlaceholderSheet> list = new List<PlaceholderSheet>();
            int num = 1;
            for (int i = 0; i < kil.bqgq(createRequest); i++)
            {
                string text = RenumberingService.GetSheetNumber(ExistingSheetNumbers, ref num);
                PlaceholderSheet item = CreatePlaceholderSheet(iev.blst(createRequest), text);
                ParameterService.AssignNewParametersValues(item, parametersForSheetInstanceType);
                // Recording the number straight away keeps the next iteration from being given the
                // same number.
                ExistingSheetNumbers.Add(text);
                list.Add(item);
            }
            return list;
        }

        public override IList<PlaceholderSheet> Duplicate(CreateSheetOptions<PlaceholderSheet> createRequest)
        {
            List<SelectionParameter> parametersForSheetInstanceType = mib.bumk(ParametersManagerService.dgpu);
            List<PlaceholderSheet> list = new List<PlaceholderSheet>();
            int num = 1;
            for (int i = 0; i < kil.bqgq(createRequest); i++)
            {
                ISheetModel sourceSheet = iev.blst(createRequest);
                // Unlike Create, this passes the source sheet's number to the renumbering service.
                string text = RenumberingService.GetSheetNumberOrEmpty(ExistingSheetNumbers, sourceSheet.SheetNumber, ref num);
                PlaceholderSheet placeholderSheet = DuplicatePlaceholderSheet(sourceSheet, text);
                ParameterService.AssignNewParametersValues(placeholderSheet, parametersForSheetInstanceType);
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
        /// source's Id and number, and the cphh value goes to both cryy and covv. Without a source,
        /// both receive "Unnamed".
        /// </summary>
        private PlaceholderSheet CreatePlaceholderSheet(ISheetModel source, string sheetNumber)
        {
            PlaceholderSheet placeholderSheet = new PlaceholderSheet();
            placeholderSheet.SheetNumber = sheetNumber;
            placeholderSheet.Name = sheetNumber;
            placeholderSheet.Addendum = UpdateStates.ToAdd;
            PlaceholderSheet val = placeholderSheet;
            if (source != null)
            {
                val.Id = SingletonHolder1743.cakf(source);
                SingletonHolder3.coon(val, source.SheetNumber);
                InstanceHolder2156.cryy(val, SingletonHolder2215.cphh(source));
                SingletonHolder90.covv(val, SingletonHolder2215.cphh(source));
            }
            else
            {
                InstanceHolder2156.cryy(val, "Unnamed");
                SingletonHolder90.covv(val, "Unnamed");
            }
            return val;
        }

        /// <summary>
        /// The source is required here. Only cryy receives the source's cphh value, and covv is not
        /// called.
        /// </summary>
        private PlaceholderSheet DuplicatePlaceholderSheet(ISheetModel source, string sheetNumber)
        {
            PlaceholderSheet placeholderSheet = new PlaceholderSheet();
            placeholderSheet.Id = SingletonHolder1743.cakf(source);
            SingletonHolder3.coon(placeholderSheet, fnf.bgbb(source));
            placeholderSheet.SheetNumber = sheetNumber;
            placeholderSheet.Name = sheetNumber;
            InstanceHolder2156.cryy(placeholderSheet, SingletonHolder2215.cphh(source));
            placeholderSheet.Addendum = UpdateStates.ToAdd;
            return placeholderSheet;
        }

        /// <summary>
        /// Walks the target's parameters and reads each value from the source's matching parameter
        /// found by oa.aimq. Storage types accepted by crmk go through nw.aimk before being set;
        /// all others are copied as they are.
        /// </summary>
        private void CopyParameterValues(ISheetModel source, PlaceholderSheet target)
        {
            foreach (ParameterModel current in InstanceHolder1846.crwf(target))
            {
                ParameterModel val = oa.aimq(source, current, false);
                if (InstanceHolder0715.crmk(current.StorageType))
                {
                    InstanceHolder0315.criw(current, nw.aimk(wzy.cqvf(xda.crcf()), val.GetValue()));
                }
                else
                {
                    current.SetValue(val.GetValue());
                }
            }
        }
    }
}
