/*
 * The look of every AlneNex window: the AlneNexWindowStyle whose template puts the title bar
 * (logo, help, feedback and language menus) and the licence footer around the window's content.
 */
using System.Windows;

namespace AlneNex.One.Commons.UIUtils.Theming
{
    public partial class WindowTheme : ResourceDictionary
    {
        private static Style _windowStyle;

        public WindowTheme()
        {
            InitializeComponent();
        }

        public static Style WindowStyle => _windowStyle ??= (Style)new WindowTheme()["AlneNexWindowStyle"];
    }
}
