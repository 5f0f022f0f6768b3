/*
 * A mutable pair of a category and an error message, both set by the constructor and changeable
 * later through their properties.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{   
    public class Report
    {
        private string _category;
        private string _errorMessage;

        public Report(string category, string errorMessage)
        {
            Category = category;
            ErrorMessage = errorMessage;
        }

        public string Category { get => _category; set => _category = value; }
        public string ErrorMessage { get => _errorMessage; set => _errorMessage = value; }
    }
}
