/*
 * Event delegate in the usual sender-plus-arguments shape, using MyEventArgs.
 */
namespace AlneNex.One.ReOrdering.Core.Utils.Delegates;

public delegate void MyEventHandler(object source, MyEventArgs e);
