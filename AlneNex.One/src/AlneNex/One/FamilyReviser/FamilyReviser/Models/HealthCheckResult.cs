/*
 * What the health checks found for one family: the worst status reported and one message per
 * finding, in the order found.
 */
using System.Collections.Generic;
using AlneNex.One.FamilyReviser.FamilyReviser.Enums;

namespace AlneNex.One.FamilyReviser.FamilyReviser.Models
{
    public class HealthCheckResult
    {
        public FamilyHealthStatus Status { get; private set; } = FamilyHealthStatus.Valid;

        public List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// A finding never lowers the status: a warning after an invalid finding keeps Invalid.
        /// </summary>
        public void Report(FamilyHealthStatus status, string message)
        {
            if (status > Status) Status = status;
            Messages.Add(message);
        }
    }
}
