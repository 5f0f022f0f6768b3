/*
 * Parameterless SheetGen completion callback, a separate type from ReOrdering's.
 */
namespace AlneNex.One.SheetGen.Delegates;

public delegate void TaskFinishedHandler();
