/*
 * Defines a content-rendered callback delegate and a minimal progress-window contract that can
 * refresh and close.
 */
using System;

namespace AlneNex.One.Commons.UI.Progress
{
    public delegate void ContentRenderedDelegate();
    public interface IProgressWindow
    {
        void Refresh();
        void CloseWindow();
    }
}
