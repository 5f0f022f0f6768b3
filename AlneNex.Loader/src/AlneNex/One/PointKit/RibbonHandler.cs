/*
 * Groups the PointKit availability stubs as nested classes, so each full name carries the
 * RibbonHandler+ prefix, as in DiRoots.One.PointKit.RibbonHandler+UndoAvailableIfOpenDoc. Each
 * stub is marked Serializable and has no members.
 */
using AlneNex.Loader.Runtime;

namespace AlneNex.One.PointKit;

public class RibbonHandler
{
    [Serializable]
    public sealed class AvailableIfOpenDoc : ProxyAvailability;

    [Serializable]
    public sealed class UndoAvailableIfOpenDoc : ProxyAvailability;

    [Serializable]
    public sealed class RedoAvailableIfOpenDoc : ProxyAvailability;

    [Serializable]
    public sealed class ShowHideAvailableIfOpenDoc : ProxyAvailability;

    [Serializable]
    public sealed class ResetAvailableIfOpenDoc : ProxyAvailability;
}
