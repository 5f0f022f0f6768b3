/*
 * A named filter rule made of up to two conditions, each a parameter, an evaluation and a value,
 * checked against a Revit element through RevitDataReader. An element passes only when both
 * conditions pass. The class also generates default names and copy names for new rules. Property
 * setters raise change notifications for data binding.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.FamilyReviser.Models
{
	[Serializable]
	public class Rule : ModelBase
	{
		bool _isChecked;
		String _firstParameterEvaluation;
		String _secondParameterEvaluation;
		CommonParameter _firstParameter;
		CommonParameter _secondParameter;
		/// <summary>
		/// Only the constructor that takes addDefaultValues fills this list. The parameterless
		/// constructor leaves it empty and leaves both evaluations null.
		/// </summary>
		List<String> _evaluationList = new List<String>();

		public List<String> SelectedCategories { get; set; } = new List<string>();


		public Rule()
		{
		}


		/// <summary>
		/// The value of the argument is never read. Any call adds "Equals To", "Contains" and "Not
		/// Equals To" and preselects "Equals To" for both conditions.
		/// </summary>
		public Rule(bool addDefaultValues)
		{
			_evaluationList = new List<String>();
			_evaluationList.Add("Equals To");
			_evaluationList.Add("Contains");
			_evaluationList.Add("Not Equals To");
			_firstParameterEvaluation = _evaluationList.First();
			_secondParameterEvaluation = _evaluationList.First();
		}

		public String Name { get; set; }

		public bool IsChecked
		{
			get { return _isChecked; }
			set { _isChecked = value; OnPropertyChanged("IsChecked"); }
		}

		public List<String> Evaluations
		{
			get { return _evaluationList; }
		}

		public CommonParameter FirstParameter
		{
			get
			{
				return _firstParameter;
			}

			set
			{
				_firstParameter = value;
				OnPropertyChanged("FirstParameter");
			}
		}

		public String FirstParameterEvaluation
		{
			get
			{
				return _firstParameterEvaluation;
			}

			set
			{
				_firstParameterEvaluation = value;
				OnPropertyChanged("FirstParameterEvaluation");
			}
		}


		public String FirstParameterValue { get; set; }

		public CommonParameter SecondParameter
		{
			get
			{
				return _secondParameter;
			}

			set
			{
				_secondParameter = value;
				OnPropertyChanged("SecondParameter");
			}
		}

		public String SecondParameterEvaluation
		{
			get
			{
				return _secondParameterEvaluation;
			}

			set
			{

				_secondParameterEvaluation = value;
				OnPropertyChanged("SecondParameterEvaluation");
			}
		}

		public String SecondParameterValue { get; set; }

		/// <summary>
		/// The copy gets its own evaluation list, but it shares the parameter objects and the same
		/// SelectedCategories list instance with the original, so editing that list through either
		/// rule changes both. The copy always starts unchecked.
		/// </summary>
		public Rule GetClone()
		{
			var rule = new Rule(true);
			rule.Name = Name;
			rule.FirstParameter = FirstParameter;
			rule.FirstParameterEvaluation = FirstParameterEvaluation;
			rule.FirstParameterValue = FirstParameterValue;
			rule.SecondParameter = SecondParameter;
			rule.SecondParameterEvaluation = SecondParameterEvaluation;
			rule.SecondParameterValue = SecondParameterValue;
			rule.SelectedCategories = SelectedCategories;
			rule.IsChecked = false;
			return rule;
		}
		/// <summary>
		/// Returns the first unused name of the form "D 01", "D 02", and so on, using an exact,
		/// case-sensitive comparison. For example, existing names {"D 01", "D 03"} give "D 02". The
		/// D2 format pads to two digits and grows past 99, giving "D 100".
		/// </summary>
		internal static string NextAvailableName(List<String> existingNames)
        {
            for (int index = 1; index < int.MaxValue; index++)
            {
                var candidate = "D" + " " + string.Format(@"{0:D2}", index);
                if (existingNames.FirstOrDefault(n => n == candidate) == null) return candidate;
            }
            return "";
        }

        /// <summary>
        /// Counts up from 01 until the name is free. For example, base "Walls" with "Walls Copy 01"
        /// already taken gives "Walls Copy 02".
        /// </summary>
        internal static String NextCopyName(List<String> existingNames, String baseName)
        {
            var candidate = baseName + " Copy " + string.Format(@"{0:D2}", 1);
            int index = 1;
            while (existingNames.Any(n => n == candidate))
            {
                index += 1;
                candidate = baseName + " Copy " + string.Format(@"{0:D2}", index);
            }
            return candidate;
        }

        /// <summary>
        /// The second condition is evaluated only when the first one passes.
        /// </summary>
        internal bool EvaluateRule(RevitDataReader reader, long elementId)
        {
            var result = EvaluateFirstParameter(reader, elementId);
            if (result) result = EvaluateSecondParameter(reader, elementId);
            return result;
        }

        /// <summary>
        /// A condition with no parameter name, or with a special parameter, counts as passed. It
        /// fails when the element lacks the parameter or the parameter's storage type is None. A
        /// blank stored value is compared as the empty string.
        /// </summary>
        internal bool EvaluateFirstParameter(RevitDataReader reader, long elementId)
        {
            var result = false;
            if (this.FirstParameter?.Name != null)
            {
                if (!this.FirstParameter.IsDefault())
                {
                    var parameterValue = reader.GetParameterValue(elementId, this.FirstParameter.Name);
                    if (parameterValue?.Parameter != null && parameterValue.Parameter.StorageType != StorageType.None)
                    {
                        var value = string.IsNullOrWhiteSpace(this.FirstParameterValue) ? "" : this.FirstParameterValue;
                        result = reader.CompareParameterValue(parameterValue, value, this.FirstParameterEvaluation);
                    }
                    return result;
                }
            }

            result = true;
            return result;
        }

        /// <summary>
        /// Works the same way as EvaluateFirstParameter, using the second parameter, evaluation and
        /// value.
        /// </summary>
        internal bool EvaluateSecondParameter(RevitDataReader reader, long elementId)
        {
            var result = false;
            if (this.SecondParameter?.Name != null)
            {
                if (!this.SecondParameter.IsDefault())
                {
                    var parameterValue = reader.GetParameterValue(elementId, this.SecondParameter.Name);
                    if (parameterValue?.Parameter != null && parameterValue.Parameter.StorageType != StorageType.None)
                    {
                        var value = string.IsNullOrWhiteSpace(this.SecondParameterValue) ? "" : this.SecondParameterValue;
                        result = reader.CompareParameterValue(parameterValue, value, this.SecondParameterEvaluation);
                    }
                    return result;
                }
            }

            result = true;
            return result;
        }

    }
}
