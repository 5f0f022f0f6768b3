/*
 * Connects one plugin to the global sign-in and sign-out events and forwards each to
 * LicenceEssentialCommand with the plugin name given at construction. Subscribe and Unsubscribe
 * must be called in pairs.
 */
using AlneNex.One.Commons.AppManagement;

namespace AlneNex.One.Commons.WindowControl
{
	/// <summary>
	/// Subscribe to the all initiated license handler
	/// </summary>
	/// <param name="pluginName">The plugin name</param>
	public class LicenseEventHandler
	{
        private readonly string pluginName;

		public LicenseEventHandler(string pluginName)
		{
            this.pluginName = pluginName;
		}
        /// <summary>
        /// Calling this twice adds each handler twice, so every sign-in then runs LibrarySignIn
        /// twice until Unsubscribe has been called as many times.
        /// </summary>
        public void Subscribe()
		{

            Commons.CommonEvents.SignInEvent.SignInCommand.SignInEvent += SignInHandler;
            Commons.CommonEvents.SignOutEvent.SignOutCommand.SignOutEvent += SignOutHandler;
		}

        public void Unsubscribe()
        {
            Commons.CommonEvents.SignInEvent.SignInCommand.SignInEvent -= SignInHandler;
            Commons.CommonEvents.SignOutEvent.SignOutCommand.SignOutEvent -= SignOutHandler;
        }
        private void SignInHandler()
        {
            LicenceEssentialCommand.LibrarySignIn(this.pluginName);
        }
        private void SignOutHandler()
        {
            LicenceEssentialCommand.LibrarySignOut(this.pluginName);

        }

        /// <summary>
        /// Ends the plugin's part in the sign-in and sign-out events when the host shuts down.
        /// </summary>
        public void Finish()
        {
            Unsubscribe();
        }
    }
}
