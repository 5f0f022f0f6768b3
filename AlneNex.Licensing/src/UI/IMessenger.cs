/*
 * Declares a typed messaging contract, separate from the CommunityToolkit messenger interface of
 * the same name.
 */
using System;

namespace AlneNex.Licensing.UI;

/// <summary>
/// Summary for the <see cref="IMessenger"/> interface
/// ENG: Allows to publish a typed message to multiple subscribers.
/// ENG: In addition, it tracks the subscription owner (see <see cref="Unregister(Object)"/> below).
/// </summary>
public interface IMessenger
{
    public void Register<TMessage>(Action<TMessage> action);
    public void Unregister<TMessage>(Action<TMessage> action);
    /// <summary>
    /// Removes by subscriber object, not by handler, dropping all of that owner's handlers at once.
    /// </summary>
    public void Unregister(Object owner);
    public void Send<TMessage>(TMessage message);
    public void Reset();
}
