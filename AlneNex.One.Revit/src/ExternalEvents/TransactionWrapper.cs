/*
 * Runs an action inside a Revit transaction group, a transaction or a sub-transaction. Each
 * wrapper starts the scope and runs the action, then commits or assimilates on success. If the
 * action throws, the wrapper rolls back only while the scope is still Started and hands the
 * exception to onException instead of rethrowing it. The bool wrappers return true once the action
 * has finished; the commit status is not part of that result. The preprocessor overload returns
 * the last TransactionStatus instead.
 */
using System;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.ExternalEvents
{
    public static class TransactionWrapper
    {
        public static bool WrapInTransactionGroup(Document doc, string name, Action action,
            Action<Exception> onException)
        {
            bool result = false;

            using (TransactionGroup tg = new TransactionGroup(doc, name))
            {
                TransactionStatus status = tg.Start();

                try
                {
                    // A null action is skipped, and the group is still assimilated into a single
                    // undo entry.
                    action?.Invoke();
                    result = true;
                    status = tg.Assimilate();
                }
                catch (Exception ex)
                {
                    // RollBack is only valid on a Started scope. If the exception came after
                    // Assimilate had already changed the status, no rollback is attempted.
                    if (tg.GetStatus() == TransactionStatus.Started)
                        status = tg.RollBack();

                    onException?.Invoke(ex);
                }
            }

            return result;
        }

        public static bool WrapInTransaction(Document doc, string name, Action action,
            Action<Exception> onException)
        {
            bool result = false;

            using (Transaction t = new Transaction(doc, name))
            {
                TransactionStatus status = t.Start();

                try
                {
                    action?.Invoke();
                    result = true;
                    status = t.Commit();
                }
                catch (Exception ex)
                {
                    if (t.GetStatus() == TransactionStatus.Started)
                        status = t.RollBack();

                    onException?.Invoke(ex);
                }
            }

            return result;
        }
        
        public static TransactionStatus WrapInTransaction(Document doc, string name,
            IFailuresPreprocessor preprocessor, Action action, Action<Exception> onException)
        {
            TransactionStatus result = new TransactionStatus();

            using (Transaction t = new Transaction(doc, name))
            {
                // The options are fetched, given the preprocessor and written back before Start,
                // so failures raised at Commit pass through the preprocessor.
                FailureHandlingOptions failOpts = t.GetFailureHandlingOptions();
                FailureHandlingOptions failOptions = failOpts.SetFailuresPreprocessor(preprocessor);
                t.SetFailureHandlingOptions(failOpts);

                // The status from Start is returned as is if nothing later replaces it.
                result = t.Start();

                try
                {
                    action?.Invoke();
                    // The status from Commit is what the caller sees, and it can report a result
                    // other than Committed when failures are resolved that way.
                    result = t.Commit();
                }
                catch (Exception ex)
                {
                    if (t.GetStatus() == TransactionStatus.Started)
                        result = t.RollBack();

                    onException?.Invoke(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// A SubTransaction needs a transaction that is already open on the document, for example
        /// one started by WrapInTransaction.
        /// </summary>
        public static bool WrapInSubTransaction(Document doc, Action action, Action<Exception> onException)
        {
            bool result = false;

            using (SubTransaction t = new SubTransaction(doc))
            {
                TransactionStatus status = t.Start();

                try
                {
                    action?.Invoke();

                    result = true;
                    status = t.Commit();
                }
                catch (Exception ex)
                {
                    if (t.GetStatus() == TransactionStatus.Started)
                        status = t.RollBack();

                    onException?.Invoke(ex);
                }
            }

            return result;
        }
    }
}
