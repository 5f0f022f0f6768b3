/*
 * Lets a window follow the host's selection while it is open: the handler is called on every
 * selection change of the session the tool works in, until it is unsubscribed or the window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using AlneNex.One.SheetLink;

namespace AlneNex.One.Revit.Events.Selection
{
    public static class SelectionChangedExtensions
    {
        private static readonly Dictionary<(Window, EventHandler), EventHandler<SelectionChangedEventArgs>> Relays =
            new Dictionary<(Window, EventHandler), EventHandler<SelectionChangedEventArgs>>();

        public static void SubscribeSelectionChanged(this Window window, EventHandler handler)
        {
            var application = SheetLinkContext.GetApplication();
            if (application == null || Relays.ContainsKey((window, handler))) return;
            EventHandler<SelectionChangedEventArgs> relay = (sender, args) => handler(sender, args);
            Relays[(window, handler)] = relay;
            application.SelectionChanged += relay;
            window.Closed += (sender, args) => window.UnsubscribeSelectionChanged(handler);
        }

        public static void UnsubscribeSelectionChanged(this Window window, EventHandler handler)
        {
            if (!Relays.TryGetValue((window, handler), out var relay)) return;
            Relays.Remove((window, handler));
            var application = SheetLinkContext.GetApplication();
            if (application != null) application.SelectionChanged -= relay;
        }
    }
}
