/*
 * Contract for sending typed messages to registered handlers, which can be unregistered by
 * handler, by owner, or all at once.
 */
namespace AlneNex.Licensing.UI;

public interface IMessenger
{
    void Register<TMessage>(Action<TMessage> action);
    void Unregister<TMessage>(Action<TMessage> action);
    void Unregister(object owner);
    void Send<TMessage>(TMessage message);
    void Reset();
}
