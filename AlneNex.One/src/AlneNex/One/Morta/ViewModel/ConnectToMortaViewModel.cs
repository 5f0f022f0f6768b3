/*
 * Behind the connect window: the service address, and Connect, which checks the address with the
 * service, keeps the answer in the Login and closes the window when the connection holds.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Morta.Model;
using AlneNex.One.Morta.Models;

namespace AlneNex.One.Morta.ViewModel
{
    public class ConnectToMortaViewModel : ViewModelBase
    {
        private readonly Login _login;
        private object _window;
        private string _message;

        public ConnectToMortaViewModel(Login login)
        {
            _login = login;
            ConnectCommand = new CommandBase(() => _ = ConnectAsync());
        }

        public Window Window
        {
            get => (Window)_window;
            set => _window = value;
        }

        public string Address
        {
            get => _login.Address;
            set
            {
                _login.Address = value;
                OnPropertyChanged();
            }
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public ICommand ConnectCommand { get; }

        public async Task<bool> ConnectAsync()
        {
            bool connected;
            try
            {
                connected = await new MortaUtil(_login).ConnectAsync();
            }
            catch (System.Exception ex)
            {
                Message = ex.Message;
                return false;
            }

            if (connected && _window != null) CloseWindow(true);
            return connected;
        }

        private void CloseWindow(bool result)
        {
            Window.DialogResult = result;
            Window.Close();
        }
    }
}
