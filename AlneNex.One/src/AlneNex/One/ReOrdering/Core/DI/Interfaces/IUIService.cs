/*
 * Generic wrapper contract that lets callers drive a WPF window through an interface instead of
 * the concrete window class. The type parameter only types SetViewModel, and DataContext stays
 * object, so nothing ties the two together at compile time. ShowDialog keeps the bool? result
 * shape of Window.ShowDialog, while Show, Hide and Close mirror the Window members of the same
 * names.
 */
using System;
using System.Windows;

namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
/// <summary>
/// A generic interface that defines a very basic disconnected UI service
/// </summary>
public interface IUIService<ViewModel>
{
    /// <summary>
    /// Gets or sets the <see cref="DataContext"/> that is contained by the <see cref="Window"/> the current UI Service instance manages
    /// </summary>
    object DataContext { get; set; }

    /// <summary>
    /// Gets or sets the <see cref="WindowStartupLocation"/> associated with the current UI Service instance
    /// </summary>
    WindowStartupLocation WindowStartupLocation { get; set; }

    /// <summary>
    /// Gets or sets the owner window
    /// </summary>
    Window Owner { get; set; }

    /// <summary>
    /// Sets the <see cref="ViewModel"/> instance that will be used with the current <see cref="IUIService{ViewModel}"/> instance
    /// </summary>
    void SetViewModel(ViewModel vm);

    /// <summary>
    /// Shows the <see cref="Window"/> instance being managed by the current UI Service instance
    /// </summary>
    bool? ShowDialog();

    /// <summary>
    /// Same shape as Window.Focus, which returns whether the window received focus.
    /// </summary>
    bool Focus();

    void Show();

    void Hide();

    /// <summary>
    /// Close window
    /// </summary>
    void Close();

    /// <summary>
    /// Plain EventHandler, so handlers get EventArgs with no extra data.
    /// </summary>
    event EventHandler Closed;
}
