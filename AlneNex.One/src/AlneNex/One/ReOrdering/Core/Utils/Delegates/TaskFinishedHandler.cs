/*
 * Parameterless callback that signals a task has finished.
 */
namespace AlneNex.One.ReOrdering.Core.Utils.Delegates;

public delegate void TaskFinishedHandler();
