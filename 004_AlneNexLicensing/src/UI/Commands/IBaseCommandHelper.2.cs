namespace AlneNex.Licensing.UI.Commands;

public interface IBaseCommandHelper
{
    Task ExecuteAsync(IBaseCommand baseCommand, object parameter);
}
