/*
 * Progress callback that takes a single integer percent.
 */
namespace AlneNex.One.ReOrdering.Core.Utils.Delegates;

public delegate void ReadProgressHandler(int percent);
