/*
 * Base control that calls the virtual ApplyLicense with the add-in's license validity on load and
 * again each time the shared LicenseStatusUpdater event fires.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.Licensing;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using static AlneNex.One.Commons.WindowControl.AlneNexWindow;

namespace AlneNex.One.Commons.UI.UserControls
{
    public class BaseUserControl : UserControl
    {
        public BaseUserControl()
        {
            this.Loaded += BaseUserControl_Loaded;
            this.Unloaded += BaseUserControl_Unloaded;
        }

        protected bool IsLicenseValid => LicenseChecker.IsLicenseValid(AlneNexApplication.PluginName);

        private void BaseUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
            // Added on load and removed on unload because the event is static and would otherwise
            // keep an unloaded control reachable and updating; the direct call applies the current
            // state without waiting for a change.
            LicenseStatusUpdater += this.BaseUserControl_LicenseStatusUpdater;
            this.BaseUserControl_LicenseStatusUpdater();
        }

        private void BaseUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            LicenseStatusUpdater -= this.BaseUserControl_LicenseStatusUpdater;
        }

        private void BaseUserControl_LicenseStatusUpdater()
        {
            this.ApplyLicense(this.IsLicenseValid);
        }

        protected virtual void ApplyLicense(bool isLicenseValid)
        {

        }
    }
}
