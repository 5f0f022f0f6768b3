/*
 * Abstract base for export results, carrying a success flag, false by default, and an error
 * message, null by default.
 */
namespace AlneNex.One.Commons.Models
{
    public abstract class ExportBase
    {
        private bool _isSuccess;
        private string _errorMessage;

        protected ExportBase()
        {

        }

        public bool IsSuccess { get => _isSuccess; set => _isSuccess = value; }
        public string ErrorMessage { get => _errorMessage; set => _errorMessage = value; }
    }
}
