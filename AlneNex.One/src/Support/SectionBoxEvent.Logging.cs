/*
 * The rest of SectionBoxEvent: the prefix its requester gives the log lines, and the error
 * callback that writes a failed request's exception to the request's logger.
 */
using System;

namespace Support;

internal partial class SectionBoxEvent
{
    public string LogPrefix { get; set; }

    private void LogException(Exception exception)
    {
        Logger?.Error(exception);
    }
}
