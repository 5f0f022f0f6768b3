/*
 * Message keys for ReOrdering messaging, numbered by position, so inserting a member renumbers
 * every member after it.
 */
namespace AlneNex.One.ReOrdering.Core.Utils.Messaging;

public enum Context
{
    RefreshOrderingValue,
    AbortPickObject,
    SubscribeDocumentChanged,
    UnsubscribeDocumentChanged,
    GlobalPreferencesChanged,
    NewRampCreated,
    RampEdited,
    RulesUpdated,
    ReportingService
}
