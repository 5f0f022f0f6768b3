/*
 * A family's health as the health tab shows it: the status, the number of findings, which the
 * HealthValue column sorts on, and the finding messages shown in the row's popup.
 */
using System.Collections.Generic;
using AlneNex.One.FamilyReviser.FamilyReviser.Enums;

namespace AlneNex.One.FamilyReviser.FamilyReviser.Models
{
    public class FamilyHealth
    {
        public FamilyHealth(HealthCheckResult result)
        {
            Health = result.Status;
            Messages = new List<string>(result.Messages);
        }

        public FamilyHealthStatus Health { get; }

        public int HealthValue => Messages.Count;

        public List<string> Messages { get; }
    }
}
