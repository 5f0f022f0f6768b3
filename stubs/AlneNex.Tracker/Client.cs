/*
 * Stand-in for the usage tracker's exception client (an outside service of the product's maker
 * that can't be had here): Track hands the exception to the tracker stand-in, which records it in
 * the session's tracked events instead of sending it.
 */
using AlneNex.Tracker.Models;

namespace AlneNex.Tracker.Logger
{
    public class Client
    {
        public void Track(Exception.ExceptionDetailRequest request) =>
            new AlneNexTracker(new TrackerConfig { Application = "Revit", ParentPlugin = "SheetLink" })
                .ExceptionTrackAsync(request.Source, request.Exception);
    }
}

namespace AlneNex.Tracker.Logger.Exception
{
    public class ExceptionDetailRequest
    {
        public ExceptionDetailRequest(System.Exception exception)
        {
            Exception = exception;
            Source = exception?.TargetSite?.DeclaringType?.FullName ?? string.Empty;
        }

        public System.Exception Exception { get; }

        public string Source { get; }
    }
}
