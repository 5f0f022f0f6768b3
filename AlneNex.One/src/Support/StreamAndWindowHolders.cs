/*
 * Each class exposes one static field as a process-wide slot that any code reads or overwrites
 * directly, without locking.
 */
using Autodesk.Revit.DB;

namespace Support
{

    internal sealed class FileStreamHolder
    {

        /// <summary>
        /// Starts null until a caller assigns a stream, and every reader then shares it.
        /// </summary>
        internal static System.IO.FileStream Stream;
    }

    internal sealed class EventAggregatorHolder
    {

        internal static EventAggregator Aggregator;
    }

    internal sealed class ContentTypeHolder
    {

        internal static RestSharp.ContentType ContentType;
    }

    internal sealed class SectionBoxWindowHolder
    {
        internal static AlneNex.One.SectionBox.UI.Windows.SectionBoxWindow Window;
    }

}
