/*
 * Attached bool property that keeps a Popup aligned with its placement target while the target's
 * window moves or resizes. Setting it to true subscribes a per-popup instance to the window's
 * LocationChanged and SizeChanged, and setting it to false unsubscribes that same instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace AlneNex.License.ErrorTemplate;

public class RepositionPopupAttachedBehavior : DependencyObject
{
    public static readonly DependencyProperty RepositionPopupProperty =
        DependencyProperty.RegisterAttached("RepositionPopup", typeof(bool),
            typeof(Popup),
            new(false, OnRepositionPopupChanged));

    /// <summary>
    /// Keeps one behavior instance per Popup without keeping the Popup alive, so the handlers
    /// removed on false are the same delegates that were added on true.
    /// </summary>
    private static readonly ConditionalWeakTable<Popup, RepositionPopupAttachedBehavior> Behaviors = new();

    public static bool GetRepositionPopup(Popup popup)
        => (bool)popup.GetValue(RepositionPopupProperty);

    public static void SetRepositionPopup(Popup popup, bool value)
        => popup.SetValue(RepositionPopupProperty, value);

    private static void OnRepositionPopupChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        var obj = new RepositionPopupAttachedBehavior();

        obj._popup = d as Popup;
        if (obj._popup == null)
            return;

        obj = Behaviors.GetValue(obj._popup, p => new RepositionPopupAttachedBehavior { _popup = p });

        // The window is taken from PlacementTarget at the moment of the change, so setting the
        // property before the target is set, or before it sits in a window, subscribes nothing.
        if (obj._popup!.PlacementTarget is null || Window.GetWindow(obj._popup.PlacementTarget) is not { } window)
            return;

        if (e.NewValue is not null)
        {
            if ((bool)e.NewValue)
            {
                window.LocationChanged += obj.OnLocationChanged;
                window.SizeChanged += obj.OnSizeChanged;
            }
            else
            {
                window.LocationChanged -= obj.OnLocationChanged;
                window.SizeChanged -= obj.OnSizeChanged;
            }
        }
    }

    private Popup? _popup;

    private void OnLocationChanged(object? sender, EventArgs e)
    {
        // An offset of 10 becomes 11 and then 10 again, so the net value is unchanged, but the
        // change makes the Popup compute its placement again.
        var offset = this._popup!.HorizontalOffset;
        this._popup!.HorizontalOffset = offset + 1;
        this._popup!.HorizontalOffset = offset;
    }
    private void OnSizeChanged(object? sender, SizeChangedEventArgs e)
    {
        var offset = this._popup!.HorizontalOffset;
        this._popup!.HorizontalOffset = offset + 1;
        this._popup!.HorizontalOffset = offset;
    }
}
