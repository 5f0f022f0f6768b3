/*
 * Parameterless callback for the revision window closing.
 */
namespace AlneNex.One.SheetGen.Delegates;

public delegate void RevisonWindowClosedHandler();
