/*
 * Collects the exportable parameters of the schedule linked to a category and stores them as that
 * category's master parameter list. After three early-exit checks, it loads the schedule by its
 * template name and gathers the scheduled elements when the schedule has filters. It then picks
 * which of those elements to read and lets GetParameters split the fields between checkParams and
 * removeParams. Visible fields found in neither dictionary become shared fields, and all three
 * groups are turned into RevitParameter lists, sorted by display-name index and passed to
 * SetMasterParameters.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Abstracts;
using AlneNex.One.Commons.Interfaces.Commons;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.SheetLink.Models;
using AlneNex.Revit.DataCollectors.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    internal partial class ScheduleParameterFiller : ParameterManagerBase
    {
        public override void FillParameterManagerList(CategoryCollection cat, Document doc)
        {
            // Any of these guards ends the fill without touching cat, so a category whose
            // parameter already has an Id is left as it is.
            if (RevitParameter.IQ(this, cat)) return;
            if (GetRevitParameter(cat).Id != null)
            {
                return;
            }

            if (!IsValidCategory(cat))
            {
                return;
            }

            var schedule = doc.GetScheduleByName(doc.GetTemplate(cat.Name).Name);

            var scheduledIds = new List<long>();

            var scheduledElements = new List<Element>();

            // Elements are collected only when the schedule has at least one filter; otherwise
            // both lists stay empty and the else branch below runs with no elements.
            if (schedule.GetFilterCount() > 0)
            {
                scheduledElements = doc.GetElementsByScheduleInfo(schedule.Id).ToList();

                scheduledIds.AddRange(scheduledElements
                    .Where(x => x.Category != null)
                    .Select(x => x.Category.Id.AsLong())
                    .ToList());

                // Ids are made distinct and one fixed category id is dropped, so if every element
                // has no category or falls in that category, the id list is empty.
                scheduledIds = scheduledIds.Distinct().Where(x => x != -2001352).ToList();
            }

            var definition = schedule.Definition;
            // A schedule with no fields gives nothing to export, and the master list is not set.
            if (definition.GetFieldCount() <= 0) return;

            var checkParams = new Dictionary<ScheduleField, Parameter>();
            var removeParams = new Dictionary<ScheduleField, Parameter>();
            var sharedParams = new List<ScheduleField>();

            // This runs only when elements were found but none kept a category id; their
            // parameters are read without adding them to cat.
            if (scheduledIds.Count == 0 && scheduledElements.Count > 0)
            {
                GetParameters(definition, scheduledElements, checkParams, removeParams);
            }
            else
            {
                List<Element> elements;

                // Because && binds tighter than ||, non-type elements are used when any element is
                // a type, or when the definition's category is neither ElementIdHolder.Id nor
                // invalid.
                if (scheduledElements.Any(x => x.IsValidElementType())
                    || definition.CategoryId != ElementIdHolder.Id
                    && definition.CategoryId != Constants.InvalidElementId)
                {
                    elements = scheduledElements.Where(x => !x.IsValidElementType()).ToList();
                }
                else
                {
                    var includeElement = true;

                    var typeIds = RevitParamState.ahdy(schedule);

                    // Elements whose ids are in the list returned by RevitParamState.ahdy take
                    // priority; if none match, every scheduled element is used.
                    var instances = scheduledElements.Where(x => typeIds.Contains(x.Id.AsLong())).ToList();

                    if (instances.Count != 0)
                    {
                        includeElement = false;
                    }

                    if (includeElement)
                    {
                        elements = scheduledElements;
                    }
                    else
                    {
                        elements = instances;
                    }
                }
                cat.AddFromRevit(elements);
                GetParameters(definition, elements, checkParams, removeParams);
            }

            // Each visible field is matched against both dictionaries by parameter id, field type
            // and name together; hidden fields are skipped entirely.
            for (var i = 0; i < definition.GetFieldCount(); i++)
            {
                var field = definition.GetField(i);
                if (field.IsHidden)
                {
                    continue;
                }

                var fieldName = field.GetName();
                var fieldId = field.ParameterId.AsLong();
                var fieldType = field.FieldType;

                var v = checkParams.FirstOrDefault(x => x.Key.ParameterId.AsLong() == fieldId && x.Key.FieldType == fieldType && x.Key.GetName() == fieldName);

                if (v.Key == null)
                {
                    v = removeParams.FirstOrDefault(x => x.Key.ParameterId.AsLong() == fieldId && x.Key.FieldType == fieldType && x.Key.GetName() == fieldName);
                }

                if (v.Key == null)
                {
                    // A field with no entry in either dictionary is still exported through the
                    // shared group.
                    sharedParams.Add(field);
                }
            }

            var masterParameters = new List<RevitParameter>();
            masterParameters.AddRange(GetList(checkParams, cat));
            // Only the removeParams group is passed true.
            masterParameters.AddRange(GetList(removeParams, cat, true));
            masterParameters.AddRange(GetList(sharedParams, cat));
            // OrderBy is stable, so parameters with equal DisplayNameIndex keep their group order:
            // check, then remove, then shared.
            masterParameters = masterParameters.OrderBy(a => a.DisplayNameIndex).ToList();

            SetMasterParameters(masterParameters, cat);
        }
    }

    internal class DuplicateParamSettings
    {
        /// <summary>
        /// A static cache shared by all callers that stays null until something assigns it.
        /// </summary>
        internal static List<DuplicateParamSettings> DuplicateParamHandlerCache { get; set; }
        private bool removeAllInType = false;
        private List<long> checkParams = new List<long>();
        private List<long> removeParams = new List<long>();
        public List<long> CheckParams { get => checkParams; set => checkParams = value; }
        public List<long> RemoveParams { get => removeParams; set => removeParams = value; }
        public bool RemoveAllInType { get => removeAllInType; set => removeAllInType = value; }
    }
}
