/*
 * Asks the release feed whether a newer add-in version than the running one is out. The feed is a
 * JSON release record with a tag_name such as "v1.4.0" (the form a releases "latest" API answers).
 * No feed address ships with the add-in: with UpdateFeedUrl unset nothing is asked and no update
 * is reported. Any failure of the check is logged and leaves IsMonthlyFarvorite false.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using Newtonsoft.Json.Linq;

namespace AlneNex.One.Commons.Helpers
{
    public static class UpdateWebHelper
    {
        /// <summary>
        /// Address of the release feed; empty means no check.
        /// </summary>
        public static string UpdateFeedUrl { get; set; } = string.Empty;

        public static string LatestVersion { get; private set; }

        /// <summary>
        /// True when the last check found a release newer than the running add-in.
        /// </summary>
        public static bool IsMonthlyFarvorite { get; private set; }

        public static Task InitUpdate(UIApplication uiApplication)
        {
            return CheckForUpdateAsync(AlneNexApplication.GetVersion());
        }

        public static async Task CheckForUpdateAsync(string currentVersion)
        {
            IsMonthlyFarvorite = false;
            if (string.IsNullOrWhiteSpace(UpdateFeedUrl)) return;

            try
            {
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.UserAgent.ParseAdd("AlneNexOne");
                    var json = await client.GetStringAsync(UpdateFeedUrl).ConfigureAwait(false);
                    LatestVersion = ((string)JObject.Parse(json)["tag_name"])?.TrimStart('v', 'V');
                }

                IsMonthlyFarvorite = Version.TryParse(LatestVersion, out var latest)
                    && Version.TryParse(currentVersion, out var current)
                    && latest > current;
            }
            catch (Exception ex)
            {
                GeneralFunction.GetService<ICustomLogger>()?.Log(ex);
            }
        }
    }
}
