/*
 * Sign-in state of a plugin's Drive session: which plugin asks, whether macro-enabled workbooks
 * are offered, whether a sign-in is running, and the credential it produced. The sign-in itself
 * (GDriveAPI.GetCredentials) is a plain stand-in that makes a local access token instead of
 * opening the browser consent page.
 */
using System.Threading;
using AlneNex.One.Commons.Models;
using Google.Apis.Auth.OAuth2;

namespace Support
{
    public class GoogleDriveAuthentication
    {
        public GoogleDriveAuthentication(PluginInfo pluginInfo, bool showMacroEnableExcel)
        {
            PluginInfo = pluginInfo;
            ShowMacroEnableExcel = showMacroEnableExcel;
        }

        public PluginInfo PluginInfo { get; }

        public bool ShowMacroEnableExcel { get; }

        /// <summary>True while a sign-in runs: Update(false) starts it, Update(true) ends it.</summary>
        public bool IsAuthenticating { get; private set; }

        public ICredential Credential { get; internal set; }

        public bool IsSignedIn => Credential != null;

        public void Update(bool finished)
        {
            IsAuthenticating = !finished;
        }

        public void SignOut()
        {
            Credential = null;
        }
    }
}

namespace AlneNex.One.Commons.Googledirve
{
    using Support;

    /// <summary>
    /// Stand-in for the OAuth sign-in: no consent page and no token exchange; the session gets a
    /// local access token that the (stand-in) Drive service accepts.
    /// </summary>
    public static class GDriveAPI
    {
        public static ICredential GetCredentials(GoogleDriveAuthentication tokenStore, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            tokenStore.Credential ??= GoogleCredential.FromAccessToken("local-" + System.Guid.NewGuid().ToString("N"));
            return tokenStore.Credential;
        }
    }
}
