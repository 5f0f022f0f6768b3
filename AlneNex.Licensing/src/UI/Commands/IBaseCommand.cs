/*
 * Extends the WPF command interface with async execution, a running flag and its inverse, and an
 * externally settable can-execute state.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace AlneNex.Licensing.UI.Commands;

/// <summary>
/// Summary for the <see cref="IBaseCommand"/> interface
/// </summary>
public interface IBaseCommand : ICommand
{
    Task ExecuteAsync(object parameter);

    bool IsRunning { get; set; }

    bool IsNotRunning { get; }

    Task ExecuteCommandAsync(object parameter);

    void SetCanExecute(bool canExecute);
}
