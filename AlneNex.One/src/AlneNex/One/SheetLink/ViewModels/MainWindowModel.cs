/*
 * Holds the index of the selected main-window tab and decides whether a tab is shown for the
 * active document. Setting the index raises change notification through GetActiveTab.
 */
namespace AlneNex.One.SheetLink.ViewModels
{
    using System.Windows;
    using AlneNex.One.Commons.Extensions;
    using AlneNex.One.Commons.Helpers;
    using AlneNex.One.Commons.ViewModels;

    /// <summary>
    /// ModelView for SheetInfoWindow.
    /// </summary>
    public class MainWindowModel : ViewModelBase
    {
        private int selectedTabIndex;

        /// <summary>
        /// Gets or sets the model of the open SheetLink window.
        /// </summary>
        public static MainWindowModel Instance { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowModel"/> class.
        /// </summary>
        public MainWindowModel() : base()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating which tab is currently selected.
        /// </summary>
        public int SelectedTabIndex
        {
            get => this.selectedTabIndex;
            set
            {
                this.selectedTabIndex = value;
                // Every set raises change notification, even when the value is unchanged, passing
                // GetActiveTab together with the property name.
                this.OnPropertyChanged(this.GetActiveTab, nameof(this.SelectedTabIndex));
            }
        }

        /// <summary>
        /// Gets a value indicating wither tab should be disabled.
        /// </summary>
        public Visibility DisableTab
        {
            get
            {
                // Read from the active document on every access, with nothing cached. Project
                // documents show the tab and family documents collapse it.
                if (!SheetLinkContext.GetActiveDocument().Document.IsFamilyDocument)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        private int GetActiveTab()
        {
            return this.SelectedTabIndex;
        }
    }
}
