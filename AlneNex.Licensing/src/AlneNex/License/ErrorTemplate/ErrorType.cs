namespace AlneNex.License.ErrorTemplate;

/// <summary>
/// Summary for the <see cref="ErrorType"/> enum
/// </summary>
public enum ErrorType
{
    /// <summary>
    /// Notification error type
    /// </summary>
    Error,

    /// <summary>
    /// Notification warning type
    /// </summary>
    Warning, 

    /// <summary>
    /// Notification information type
    /// </summary>
    Info
}
