/*
 * Stores an immutable triple of port id, view id and schedule flag, and PortId reads the field
 * named _elementId.
 */
namespace Support;

internal readonly struct SheetPortEntry
{
    private readonly long _elementId;
    private readonly long _viewId;
    private readonly bool _isSchedule;

    public SheetPortEntry(long portId, long viewId, bool isSchedule)
    {
        _elementId = portId;
        _viewId = viewId;
        _isSchedule = isSchedule;
    }

    public long PortId => _elementId;

    public long ViewId => _viewId;

    public bool IsSchedule => _isSchedule;
}
