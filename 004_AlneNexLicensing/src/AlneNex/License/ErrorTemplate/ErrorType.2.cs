namespace AlneNex.License.ErrorTemplate;

public enum ErrorType
{
    Error,
    Warning,
    Info
}
