// ProxyAvailability.cs

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using AddinHost;

namespace AlneNex.Loader.Runtime
{
    // Abstract base class for commands that implement ProxyAvailability
    public abstract class ProxyAvailability : IExternalCommandAvailability
    {
        /// <summary>
        /// Protected, so instances exist only as subclasses, and each subclass instance is the
        /// value handed to Registrar.Resolve when availability is checked.
        /// </summary>
        protected ProxyAvailability()
        {
        }

        // Public method to check if the command is available
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Delegates the decision entirely: the Revit application and selected categories pass
            // through unchanged to Matcher.IsAvailable, alongside whatever Registrar.Resolve
            // returns for this instance.
            return Matcher.IsAvailable(Registrar.Resolve(this), applicationData, selectedCategories);
        }
    }
}
