/*
 * Runs the family checks over the health tab's rows. Each family is checked once, and every row
 * of that family gets the same FamilyHealth. The callback receives each checked family's name, and
 * a cancel requested through the CancelState stops the run before the next family.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.FamilyReviser.Services;
using AlneNex.One.FamilyReviser.Models;

namespace Support
{
    internal class CheckingRunner
    {
        private readonly Document _document;
        private readonly List<IFamilyCheckStrategy> _checks = new List<IFamilyCheckStrategy>
        {
            new InPlaceFamilyCheck(), new EditableFamilyCheck(), new UnusedFamilyCheck()
        };

        public CheckingRunner(Document document)
        {
            _document = document;
        }

        public void UpdateModel(List<FamilyTypeInfo> familyTypes, Action<string> checkingUpdated, CancelState cancelState)
        {
            var checkedFamilies = new Dictionary<long, FamilyHealth>();
            foreach (var row in familyTypes)
            {
                if (cancelState?.CancelRequested == true) break;
                long familyId = row.FamilyInfo.ElementId;
                if (!checkedFamilies.TryGetValue(familyId, out var health))
                {
                    var result = new HealthCheckResult();
                    if (_document.GetElement(new ElementId(familyId)) is Family family)
                        _checks.ForEach(check => check.Check(family, result));
                    health = new FamilyHealth(result);
                    checkedFamilies[familyId] = health;
                    checkingUpdated?.Invoke(row.FamilyInfo.Name);
                }
                row.FamilyHealth = health;
            }
        }
    }
}
