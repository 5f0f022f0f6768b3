/*
 * The rest of AlneNexWindow: its constructor with a logger, and the window's look. InitializeComponent
 * gives the window the AlneNexWindowStyle (unless it has a style of its own) and builds its template;
 * the title bar parts that the button state and the licence refresh change are taken from that
 * template. The language menu holds the options control, which switches the add-in's language.
 */
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.ApplicationServices;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.UIUtils.Theming;
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.Commons.WindowControl
{
    public partial class AlneNexWindow
    {
        /// <summary>
        /// A window whose errors also go to <paramref name="logger"/>.
        /// </summary>
        public AlneNexWindow(ICustomLogger logger) : this()
        {
            LoggerInstance = logger;
        }

        /// <summary>
        /// The name of the file this window's logger (or the add-in's) writes to.
        /// </summary>
        public string LogFileName => System.IO.Path.GetFileName((LoggerInstance ?? Core.GeneralFunction.GetService<ICustomLogger>())?.FileName ?? string.Empty);

        public void InitializeComponent()
        {
            if (Style == null) Style = WindowTheme.WindowStyle;
            ApplyTemplate();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("LanguageOptions") is MenuItem languageOptions && languageOptions.Header == null)
            {
                var revitLanguage = RevitService.CurrentUIApplication?.Application.Language ?? LanguageType.English_USA;
                languageOptions.Header = new AlneNexOptionsUserControl(new AlneNexOptionVM(revitLanguage));
            }
        }

        private FrameworkElement TemplatePart(string name)
        {
            InitializeComponent();
            return (FrameworkElement)GetTemplateChild(name);
        }

        private FrameworkElement FeedbackMenu => TemplatePart(nameof(FeedbackMenu));
        private FrameworkElement HelpMenu => TemplatePart(nameof(HelpMenu));
        private FrameworkElement LanguageMenu => TemplatePart(nameof(LanguageMenu));
        private FrameworkElement ImageButton => TemplatePart(nameof(ImageButton));
    }
}
