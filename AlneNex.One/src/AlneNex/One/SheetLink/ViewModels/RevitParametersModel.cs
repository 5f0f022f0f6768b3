/*
 * The parameter picker's lists: the parameters the chosen schedules or categories offer
 * (Parameters) and those chosen for the export (SelectedParameters, in column order). The header
 * of an export is the chosen list with repeated names numbered. ParametersChanged is raised
 * whenever either list changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.ViewModels
{
    public class RevitParametersModel : ParameterManagerBase
    {
        public RevitParametersModel(ObservableCollection<RevitParameter> parameters)
        {
            Parameters = parameters ?? new ObservableCollection<RevitParameter>();
            Parameters.CollectionChanged += OnCollectionChanged;
            SelectedParameters.CollectionChanged += OnCollectionChanged;
        }

        public event Action ParametersChanged;

        public ObservableCollection<RevitParameter> Parameters { get; }

        public ObservableCollection<RevitParameter> SelectedParameters { get; } = new ObservableCollection<RevitParameter>();

        public List<RevitParameter> Header { get; private set; } = new List<RevitParameter>();

        /// <summary>Every parameter offered, chosen or not.</summary>
        public List<RevitParameter> GetSharedParamGuids() => SelectedParameters.Concat(Parameters).ToList();

        public List<RevitParameter> GetSelectedSharedParamGuids() => SelectedParameters.ToList();

        public void AddSelectedParametersToHeader(List<RevitParameter> parameters)
        {
            var header = parameters ?? new List<RevitParameter>();
            ParamNameGroupUniqueHandler.AssignUniqueNames(this, header);
            Header = header;
        }

        /// <summary>
        /// Offers these parameters: those chosen before (same parameter) stay chosen, as do those
        /// that come chosen (a schedule's fields); the others are offered.
        /// </summary>
        public void SetParameters(IEnumerable<RevitParameter> parameters)
        {
            var chosen = SelectedParameters.ToList();
            Parameters.Clear();
            SelectedParameters.Clear();
            foreach (var parameter in parameters)
            {
                if (parameter.IsSelected || chosen.Any(c => SameParameter(c, parameter))) Select(parameter);
                else Parameters.Add(parameter);
            }
        }

        public void Select(RevitParameter parameter)
        {
            Parameters.Remove(parameter);
            parameter.IsSelected = true;
            if (!SelectedParameters.Contains(parameter)) SelectedParameters.Add(parameter);
        }

        public void Unselect(RevitParameter parameter)
        {
            SelectedParameters.Remove(parameter);
            parameter.IsSelected = false;
            if (!Parameters.Contains(parameter)) Parameters.Add(parameter);
        }

        /// <summary>
        /// Drops from the offered list what is already chosen or listed, and with
        /// includeSelected also repeats in the chosen list.
        /// </summary>
        public void RemoveDuplicate(bool includeSelected)
        {
            foreach (var parameter in Parameters.ToList())
            {
                if (SelectedParameters.Any(s => SameParameter(s, parameter))
                    || Parameters.TakeWhile(p => p != parameter).Any(p => SameParameter(p, parameter)))
                {
                    Parameters.Remove(parameter);
                }
            }

            if (!includeSelected) return;
            foreach (var parameter in SelectedParameters.ToList())
            {
                if (SelectedParameters.TakeWhile(p => p != parameter).Any(p => SameParameter(p, parameter)))
                    SelectedParameters.Remove(parameter);
            }
        }

        public override void ResetValue()
        {
            Parameters.Clear();
            SelectedParameters.Clear();
            Header = new List<RevitParameter>();
        }

        private static bool SameParameter(RevitParameter a, RevitParameter b) => a.Kind == b.Kind && a.IsType == b.IsType;

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ParametersChanged?.Invoke();
    }
}
