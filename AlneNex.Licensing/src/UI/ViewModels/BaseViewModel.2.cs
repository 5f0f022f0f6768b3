/*
 * Base for the licensing view models. It inherits ObservableObject's change-notification helpers
 * and adds two field-backed text properties; LoginViewModel assigns Title once in its constructor.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using System.Windows;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using Module = System.Reflection.Module;
using Assembly = System.Reflection.Assembly;


namespace AlneNex.Licensing.UI.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        private string mtitle;

        private string msubtitle;

        public BaseViewModel()
        {
        }

        /// <summary>
        /// Get or set Title
        /// </summary>
        public string Title
        {
            get { return this.mtitle; }
            set { this.mtitle = value; }
        }

        /// <summary>
        /// Backed by msubtitle; assigning it stores the value without raising PropertyChanged.
        /// </summary>
        public string ProductName
        {
            get { return this.msubtitle; }
            set { this.msubtitle = value; }
        }
    }
}
