/*
 * What a finished piece of queued work hands to those waiting on it; each kind of work passes its
 * own arguments type, which the listener casts to.
 */
namespace AlneNex.One.Revit.Interfaces;

public interface ITaskFinishedArgs
{
}
