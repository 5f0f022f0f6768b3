/*
 * Copies chosen view template settings onto a view and keeps track of which template settings stay
 * controlled. ParameterTransfer briefly narrows the source template's non-controlled set so the
 * selected settings are applied. IncludeAndRemoveNonControlledTemplateParameter rewrites a view's
 * non-controlled set from the user's choices. VailatingDestinationParameter marks each selected
 * setting valid or not, matching by name against the target's settings.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using System.Linq;

namespace Support
{
    internal static class SheetParameterTransfer
    {
        public static void ParameterTransfer(View sourceTemplate, View destinationview, IEnumerable<ElementId> selectParaIds)
        {
            // Example: template ids {A,B,C} and non-controlled {B,C}, with {C} selected.
            // Non-controlled becomes {B}, so A and C are applied. The set is then written back as
            // {B,C}.
            List<ElementId> allParaIds = sourceTemplate.GetTemplateParameterIds().ToList();
            List<ElementId> notControledParameterIds = sourceTemplate.GetNonControlledTemplateParameterIds().ToList();
            List<ElementId> originalNotControledParameterIds = notControledParameterIds.ToList();
            List<ElementId> newTemplateParaId = new List<ElementId>();
            // Selected ids that are not template parameters are ignored. They never reach
            // newTemplateParaId.
            foreach (ElementId item in selectParaIds)
            {
                if (notControledParameterIds.Contains(item))
                {
                    notControledParameterIds.Remove(item);
                }
                if (allParaIds.Contains(item))
                {
                    allParaIds.Remove(item);
                    newTemplateParaId.Add(item);
                }
            }
            // This has to run before ApplyViewTemplateParameters, so the selected settings count
            // as controlled when the template is applied.
            sourceTemplate.SetNonControlledTemplateParameterIds(notControledParameterIds);
            destinationview.ApplyViewTemplateParameters(sourceTemplate);

            if (newTemplateParaId.Any())
            {
                allParaIds.AddRange(newTemplateParaId);
            }

            // allParaIds again holds every template parameter id, in a different order. After the
            // call, the source template has its original non-controlled set again.
            sourceTemplate.SetNonControlledTemplateParameterIds(originalNotControledParameterIds);
        }

        public static void IncludeAndRemoveNonControlledTemplateParameter(
            ViewManagerView destination,
            List<TemplateTransfer.ParameterInfo> selectParameters
        )
        {
            List<ElementId> allParaId = destination.View.GetNonControlledTemplateParameterIds().ToList();

            IEnumerable<ElementId> selectedTemplateParameterId = selectParameters
                .Where(a => a.IsControlled)
                .Select(a => a.Id);

            // Settings the user marked controlled leave the non-controlled set. Settings marked
            // not controlled join it. Ids not in the selection keep their current state.
            allParaId = allParaId.Except(selectedTemplateParameterId).ToList();

            allParaId.AddRange(selectParameters.Where(a => !a.IsControlled).Select(a => a.Id));
            // Distinct drops an id that was already non-controlled and was also marked not
            // controlled. Example: {A,B} minus controlled {B}, plus uncontrolled {A,C}, gives
            // {A,C}.
            allParaId = allParaId.Distinct().ToList();

            destination.View.SetNonControlledTemplateParameterIds(allParaId);
        }
        
        public static List<TemplateTransfer.ParameterInfo> VailatingDestinationParameter(
            ViewManagerView view,
            List<TemplateTransfer.ParameterInfo> destinationParameter,
            List<TemplateTransfer.ParameterInfo> selectParameters)
        {
            List<TemplateTransfer.ParameterInfo> invalidParameters = new List<TemplateTransfer.ParameterInfo>();

            // Items in selectParameters are changed in place through IsValid and
            // TargetViewInformation. With no selected items, the returned list is empty.
            foreach (var selectedParam in selectParameters.Where(a => a.IsSelected))
            {
                if (destinationParameter.Exists(a =>
                {
                    return a.Name == selectedParam.Name;
                }))
                {
                    selectedParam.IsValid = true;

                    continue;
                }

                selectedParam.IsValid = false;

                selectedParam.TargetViewInformation = new TargetViewInformation()
                {
                    ViewType = selectedParam.ViewType,
                    ViewName = view.ViewName,
                    DocumentName = view.View?.Document?.Title
                };

                // Each invalid entry goes out as a new ParameterInfo carrying the name and target
                // details, not the caller's own object.
                var param = new TemplateTransfer.ParameterInfo(selectedParam.Name, selectedParam.TargetViewInformation);

                invalidParameters.Add(param);
            }

            return invalidParameters;
        }
    }
}
