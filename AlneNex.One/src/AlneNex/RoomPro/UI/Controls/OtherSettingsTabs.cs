/*
 * Settings pages the callout settings window sizes itself for (see its tab handler): schedule
 * settings and schedule keys (settings tabs) and a views page.
 */
using System.Windows.Controls;

namespace AlneNex.RoomPro.UI.Controls
{
    public class ScheduleSettings : SettingsTab
    {
    }

    public class ScheduleKeySettingsTab : SettingsTab
    {
    }

    public class Views : UserControl
    {
    }
}
