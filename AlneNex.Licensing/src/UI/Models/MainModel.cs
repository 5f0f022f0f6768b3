using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.UI.Models
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    public class MainModel: ObservableObject
    {
        
        private bool useTrial;

       
        public MainModel()
        {
            

        }

               public bool UseTrial
        {
            get
            {
                return useTrial;
            }

            set
            {
                SetProperty( ref useTrial ,value);
                
            }
        }
    }
}
