/*
 * Base unit of work run by the host's external event, carrying a transaction name, a success flag
 * and a logger alongside the abstract Execute.
 */
using Autodesk.Revit.UI;

using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Core
{
    public abstract class ExternalEventInfo
    {
        string _transactionName;
        public string TransactionName
        {
            get { return _transactionName; }
            set { _transactionName = value; }
        }

        bool _isSuccess;
        public bool IsSuccess
        {
            get { return _isSuccess; }
            set { _isSuccess = value; }
        }

        ICustomLogger _logger;
        public ICustomLogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        /// <summary>
        /// The unit's name, which is also the name of the transaction it opens.
        /// </summary>
        public string GetName() => TransactionName;

        public void SetName(string name) => TransactionName = name;

        /// <summary>
        /// Called with the host UI application.
        /// </summary>
        public abstract void Execute(UIApplication app);
    }
}
