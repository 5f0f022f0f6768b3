/*
 * Texts of the room views tool, read from Strings.resx.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.RoomPro
{
    internal static class Strings
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("AlneNex.RoomPro.Strings", typeof(Strings).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string RoomPro_SingleTransferData => ResourceManager.GetString(nameof(RoomPro_SingleTransferData), Culture);
    }
}
