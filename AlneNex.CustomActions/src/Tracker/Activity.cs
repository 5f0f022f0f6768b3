/*
 * Enumerations for an activity tracker: parent application, event kind such as install or
 * uninstall success or error, and HTTP verb. The explicit numbers pin each member's integer value.
 */
namespace AlneNex.CustomActions.Tracker
{
    /// <summary>
    /// Tracker parent applications.
    /// </summary>
    public enum ParentApp
    {
        None = 0,
        Alnenex1 = 1,
    }
    
    /// <summary>
    /// Types of activity.
    /// </summary>
    public enum ActivityType
    {
        Open = 0,
        Error = 1,
        Installation = 2,
        InstallationError = 3,
        Uninstallation = 4,
        UninstallationError = 5
    }
    
    /// <summary>
    /// Http verbs.
    /// </summary>
    public enum HttpVerb
    {
        GET,
        POST
    }
}
