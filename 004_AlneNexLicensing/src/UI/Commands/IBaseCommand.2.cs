using System.Windows.Input;

namespace AlneNex.Licensing.UI.Commands;

public interface IBaseCommand : ICommand
{
    Task ExecuteAsync(object parameter);
    bool IsRunning { get; set; }
    bool IsNotRunning { get; }
    Task ExecuteCommandAsync(object parameter);
    void SetCanExecute(bool canExecute);
}
