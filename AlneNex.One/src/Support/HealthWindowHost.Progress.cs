/*
 * The rest of HealthWindowHost: shows the progress of a health run on the view model and the
 * results on the health window.
 */
using System;
using System.Linq;

namespace Support
{
    internal partial class HealthWindowHost
    {
        /// <summary>
        /// One step per checked family, so the percentage is taken over the distinct families of
        /// the rows.
        /// </summary>
        internal void UpdateProgress(int step, string familyName)
        {
            int families = Math.Max(1, _viewModel.FamilyInfoList.Select(f => f.FamilyInfo.ElementId).Distinct().Count());
            _viewModel.UpdateProgress(Math.Min(100, step * 100 / families), familyName);
        }

        internal void UpdateProgress(int step)
        {
            _viewModel.UpdateProgress(100, "");
            ShowResults();
        }

        internal void ShowResults()
        {
            _healthWindow?.RefreshFamilyList();
        }
    }
}
