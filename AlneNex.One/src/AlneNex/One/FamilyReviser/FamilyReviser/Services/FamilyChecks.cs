/*
 * The family checks the health tab runs: an in-place family is invalid, and a family that cannot
 * be edited or has no placed instance gets a warning.
 */
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.FamilyReviser.Models;
using r = AlneNex.One.FamilyReviser.Properties.Resources;

namespace AlneNex.One.FamilyReviser.FamilyReviser.Services
{
    public class InPlaceFamilyCheck : IFamilyCheckStrategy
    {
        public void Check(Family family, HealthCheckResult result)
        {
            if (family.IsInPlace) result.Report(FamilyHealthStatus.Invalid, r.HealthInPlaceFamily);
        }
    }

    public class EditableFamilyCheck : IFamilyCheckStrategy
    {
        public void Check(Family family, HealthCheckResult result)
        {
            if (!family.IsEditable) result.Report(FamilyHealthStatus.Warning, r.HealthNotEditable);
        }
    }

    public class UnusedFamilyCheck : IFamilyCheckStrategy
    {
        public void Check(Family family, HealthCheckResult result)
        {
            var typeIds = family.GetFamilySymbolIds().Select(id => id.Value).ToHashSet();
            bool placed = new FilteredElementCollector(family.Document).WhereElementIsNotElementType()
                .Any(e => typeIds.Contains(e.GetTypeId().Value));
            if (!placed) result.Report(FamilyHealthStatus.Warning, r.HealthUnused);
        }
    }
}
