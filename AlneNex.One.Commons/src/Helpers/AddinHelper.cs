/*
 * The first step of the add-in's start: records who runs the host and when the add-in started.
 */
using System;

namespace AlneNex.One.Commons.Helpers
{
    public static class AddinHelper
    {
        public static string UserName { get; private set; }

        public static DateTime StartTime { get; private set; }

        public static bool IsStarted { get; private set; }

        public static void Start(string userName)
        {
            UserName = userName;
            StartTime = DateTime.Now;
            IsStarted = true;
        }
    }
}
