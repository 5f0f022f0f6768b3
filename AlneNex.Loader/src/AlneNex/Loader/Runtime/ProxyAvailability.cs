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
        /// Protected, so instances exist only as subclasses, and each subclass's type names the
        /// add-in class that answers when availability is checked.
        /// </summary>
        protected ProxyAvailability()
        {
        }

        // Public method to check if the command is available
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Delegates the decision entirely: the Revit application and selected categories pass
            // through unchanged to the add-in class with this stub's full name.
            return HostBridge.IsCommandAvailable(GetType(), applicationData, selectedCategories);
        }
    }
}
