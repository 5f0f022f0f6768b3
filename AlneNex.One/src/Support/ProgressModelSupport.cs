/*
 * What the Commons ProgressModel reads besides itself: its texts in the current language
 * ("".ProcessingText(), "".TotalText()), the window each model shows in (InfoFacade: set with
 * SetCurrentWindow, read with GetCurrentWindow, held no longer than the model), and the shared
 * progress subscription its constructor makes (CommonPropertyChanged: Publish hands a percentage
 * to every subscribed model).
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using AlneNex.One.LanguageDictionary;

namespace Support
{
    internal static class ProgressTexts
    {
        internal static string ProcessingText(this string text) => LangDictCommon.Processing;

        internal static string TotalText(this string text) => LangDictTG.TotalText;
    }

    internal static class InfoFacade
    {
        private static readonly ConditionalWeakTable<object, Window> Windows = new ConditionalWeakTable<object, Window>();

        internal static void SetCurrentWindow(object model, Window window)
        {
            Windows.Remove(model);
            if (window != null) Windows.Add(model, window);
        }

        internal static Window GetCurrentWindow(object model) => Windows.TryGetValue(model, out var window) ? window : null;
    }

    internal static class CommonPropertyChanged
    {
        private static readonly List<Action<int>> Subscribers = new List<Action<int>>();

        internal static void Subscribe(object subscriber, Action<int> showProgress)
        {
            lock (Subscribers) Subscribers.Add(showProgress);
        }

        internal static void Publish(int percent)
        {
            Action<int>[] subscribers;
            lock (Subscribers) subscribers = Subscribers.ToArray();
            foreach (var showProgress in subscribers) showProgress(percent);
        }
    }
}
