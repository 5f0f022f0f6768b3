/*
 * One pluggable family check that writes its findings into the shared result object it is passed.
 */
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.FamilyReviser.Models;

namespace AlneNex.One.FamilyReviser.FamilyReviser.Services
{
    public interface IFamilyCheckStrategy
    {
        void Check(Family family, HealthCheckResult result);
    }
}
