// Replacement for Microsoft.Xaml.Behaviors (outside library, not served): triggers that run their actions, and the event trigger that fires on a named event.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    [ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable, IAttachedObject
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
            "Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        private DependencyObject associatedObject;

        protected TriggerBase() => SetValue(ActionsPropertyKey, new TriggerActionCollection());

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);
        public DependencyObject AssociatedObject => associatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject) return;
            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();
            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            WritePreamble();
            associatedObject = null;
            WritePostscript();
            Actions.Detach();
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }

        /// <summary>Runs every enabled action with the given parameter.</summary>
        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
                action.CallInvoke(parameter);
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    /// <summary>Runs its actions when the element (or SourceObject) raises the event named EventName.</summary>
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
            "EventName", typeof(string), typeof(EventTrigger), new FrameworkPropertyMetadata("Loaded", OnSourceChanged));

        public static readonly DependencyProperty SourceObjectProperty = DependencyProperty.Register(
            "SourceObject", typeof(object), typeof(EventTrigger), new FrameworkPropertyMetadata(OnSourceChanged));

        private static readonly MethodInfo HandlerMethod =
            typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);

        private object hookedSource;
        private EventInfo hookedEvent;
        private Delegate handler;

        public EventTrigger() { }

        public EventTrigger(string eventName) => EventName = eventName;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public object SourceObject
        {
            get => GetValue(SourceObjectProperty);
            set => SetValue(SourceObjectProperty, value);
        }

        protected override void OnAttached() => Hook();
        protected override void OnDetaching() => Unhook();

        private static void OnSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var trigger = (EventTrigger)obj;
            if (trigger.AssociatedObject == null) return;
            trigger.Unhook();
            trigger.Hook();
        }

        private void Hook()
        {
            var source = SourceObject ?? AssociatedObject;
            if (source == null || string.IsNullOrEmpty(EventName)) return;
            var eventInfo = source.GetType().GetEvent(EventName)
                ?? throw new ArgumentException($"{source.GetType().Name} has no event named '{EventName}'.");
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, HandlerMethod);
            eventInfo.AddEventHandler(source, handler);
            hookedSource = source;
            hookedEvent = eventInfo;
        }

        private void Unhook()
        {
            hookedEvent?.RemoveEventHandler(hookedSource, handler);
            hookedSource = null;
            hookedEvent = null;
            handler = null;
        }

        private void OnEvent(object sender, EventArgs eventArgs) => InvokeActions(eventArgs);
    }
}
