/*
 * Holds Revit support types. A failure preprocessor deletes warnings and rolls back on errors,
 * and two comparers sort parameter groups and parameters by name in either direction. An
 * external-event handler keeps a shared static event and instance carrying parameter lists and
 * flags for a later run.
 */
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;

namespace Support
{


    internal class FailuresPreprocessor : IFailuresPreprocessor
    {
        public FailureProcessingResult
            PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> fma = failuresAccessor
                                                .GetFailureMessages();

            // Every message is checked; those with Warning severity are passed to
            // DeleteWarning, and any other severity rolls the transaction back.
            foreach (FailureMessageAccessor x in fma)
            {
                if (x.GetSeverity() == FailureSeverity.Warning)
                {
                    failuresAccessor.DeleteWarning(x);
                }
                else
                {
                    return FailureProcessingResult.ProceedWithRollBack;
                }
            }

            // Only warnings were found and deleted, so the transaction continues.
            return FailureProcessingResult.Continue;
        }
    }

    /// <summary>
    /// Compares Name with culture-sensitive string.CompareTo; direction true keeps that order,
    /// false negates it. Example: "Alpha" against "Beta" is negative, and times -1 becomes
    /// positive, so "Beta" sorts first.
    /// </summary>
    internal class DefinitionGroupComparer : IComparer, IComparer<DefinitionGroupInfo>
    {
        private readonly bool _direction;

        public DefinitionGroupComparer(bool direction)
        {
            _direction = direction;
        }

        public int Compare(object x, object y)
        {
            // A null or non-DefinitionGroupInfo argument counts as an empty name, so it sorts
            // ahead of named items when ascending.
            var str1 = (x as DefinitionGroupInfo)?.Name ?? string.Empty;
            var str2 = (y as DefinitionGroupInfo)?.Name ?? string.Empty;
            return (_direction ? 1 : -1) * (str1.CompareTo(str2));
        }

        public int Compare(DefinitionGroupInfo x, DefinitionGroupInfo y)
        {
            var str1 = x?.Name ?? string.Empty;
            var str2 = y?.Name ?? string.Empty;
            return (_direction ? 1 : -1) * (str1.CompareTo(str2));
        }
    }

    /// <summary>
    /// Same rule as DefinitionGroupComparer, applied to ParameterInfo names.
    /// </summary>
    internal class ParameterInfoComparer : IComparer, IComparer<ParameterInfo>
    {
        private readonly bool _direction;

        public ParameterInfoComparer(bool direction)
        {
            _direction = direction;
        }

        public int Compare(object x, object y)
        {
            var str1 = (x as ParameterInfo)?.Name ?? string.Empty;
            var str2 = (y as ParameterInfo)?.Name ?? string.Empty;
            return (_direction ? 1 : -1) * (str1.CompareTo(str2));
        }

        public int Compare(ParameterInfo x, ParameterInfo y)
        {
            var str1 = x?.Name ?? string.Empty;
            var str2 = y?.Name ?? string.Empty;
            return (_direction ? 1 : -1) * (str1.CompareTo(str2));
        }
    }

    internal partial class ExternalParameterHandler : IExternalEventHandler
    {
        /// <summary>
        /// Static, so every caller shares one event and one handler instance, both set through the
        /// properties below.
        /// </summary>
        private static ExternalEvent _handlerEvent;
        private static ExternalParameterHandler _handlerInstance;
        private List<NestedElementParameter> _elementParameters;
        private Dictionary<string, List<AssociateFamilyParameter>> _createdParameters;
        /// <summary>
        /// Defaults: instance parameters on, creating missing family parameters off.
        /// </summary>
        private bool _isInstance = true;
        /// <summary>
        /// Uses the parameterless TaskFinishedHandler delegate declared at the end of the class.
        /// </summary>
        public event TaskFinishedHandler TaskFinished;
        private bool _createMissingFamilyParameter = false;
        internal static ExternalEvent HandlerEvent
        {
            get => _handlerEvent;
            set => _handlerEvent = value;
        }
        internal static ExternalParameterHandler HandlerInstance
        {
            get => _handlerInstance;
            set => _handlerInstance = value;
        }
        public bool IsInstance
        {
            get => _isInstance;
            set => _isInstance = value;
        }

        public List<NestedElementParameter> ElementParameters
        {
            get => _elementParameters;
            set => _elementParameters = value;
        }

        public Dictionary<string, List<AssociateFamilyParameter>> CreatedParameters
        {
            get => _createdParameters;
            set => _createdParameters = value;
        }

        public bool CreateMissingFamilyParameter
        {
            get => _createMissingFamilyParameter;
            set => _createMissingFamilyParameter = value;
        }

        public string GetName()
        {
            return "";
        }
        public delegate void TaskFinishedHandler();
    }
}
