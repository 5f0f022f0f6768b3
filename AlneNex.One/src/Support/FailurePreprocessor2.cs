/*
 * Revit failure preprocessor that lets transactions with only warnings commit silently and stops
 * at the first real failure. When any error is present, the warnings before it are deleted and its
 * description is stored in Error. If a WindowInterceptor is set, its watch is started for the
 * failure dialog. Finally Revit is told to wait for user input.
 */
namespace Support
{
    using Autodesk.Revit.DB;
    using AlneNex.One.UIBehaviours.Win32;
    using System.Collections.Generic;
    using System.Linq;

    internal class FailurePreprocessor2 : IFailuresPreprocessor
    {
        private string transactionName;
        private string error;
        private WindowInterceptor windowInterceptor;

        public FailurePreprocessor2()
        {
        }

        public string TransactionName
        {
            get => this.transactionName;
            set => this.transactionName = value;
        }

        public string Error
        {
            get => this.error;
            set => this.error = value;
        }

        public WindowInterceptor WindowInterceptor
        {
            get => this.windowInterceptor;
            set => this.windowInterceptor = value;
        }

        /// <summary>
        /// How long the last failure processing took.
        /// </summary>
        public System.TimeSpan LastProcessSpan { get; private set; }

        public FailureProcessingResult PreprocessFailures(Autodesk.Revit.DB.FailuresAccessor failuresAccessor)
        {
            var started = System.Diagnostics.Stopwatch.StartNew();
            try { return Preprocess(failuresAccessor); }
            finally { LastProcessSpan = started.Elapsed; }
        }

        private FailureProcessingResult Preprocess(Autodesk.Revit.DB.FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();
            if (failureMessages.Count == 0)
            {
                return FailureProcessingResult.Continue;
            }

            // A single error selects this branch; with no errors, every warning is deleted and the
            // commit proceeds.
            if (failureMessages.Any(a => a.GetSeverity() == FailureSeverity.Error))
            {
                foreach (var failureMessageAccessor in failureMessages)
                {
                    if (failureMessageAccessor.GetSeverity() == FailureSeverity.Warning)
                    {
                        failuresAccessor.DeleteWarning(failureMessageAccessor);
                        continue;
                    }

                    // This line runs for the first message that is not a warning, which can be any
                    // other severity. The loop returns right after it, so later messages,
                    // including warnings, are left as they are.
                    this.Error = failureMessageAccessor.GetDescriptionText();
                    if (this.WindowInterceptor != null)
                    {
                        this.WindowInterceptor.Start();
                    }

                    return FailureProcessingResult.WaitForUserInput;
                }
            }
            else
            {
                failuresAccessor.DeleteAllWarnings();
                return FailureProcessingResult.ProceedWithCommit;
            }

            return FailureProcessingResult.Continue;
        }
    }
}
