/*
 * Hosts the family health grid. Initialize creates the view model once and reruns the health check
 * on every call. The grid's two health columns toggle a custom sort. Clicking a family's icon
 * opens a template popup placed near that image. The popup is looked up from the thumb's template
 * when the thumb loads, selecting another row closes it, and unloading disposes the view model.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.ViewModels;
using Support;

namespace AlneNex.One.FamilyReviser.UI.UserControls;

/// <summary>
/// Interaction logic for HealthWindow.xaml
/// </summary>
public partial class HealthWindow
{
    private bool _isInitialized;
    private HealthWindowViewModel? _vm;
    private Popup _popUp;
    public HealthWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The guard keeps one view model per control, so repeated calls reuse it, but
    /// check_health_info still runs on each call.
    /// </summary>
    public void Initialize(UIDocument uidoc, Window parent)
    {
        if (!_isInitialized)
        {
            _vm = new HealthWindowViewModel(uidoc, parent, this);
            DataContext = _vm;
            _isInitialized = true;
        }

        _vm.UpdateModelCommand.Execute(null);
    }

    private void HealthWindow_Loaded(object sender, RoutedEventArgs e)
    {
        this.GetParentObject();
        this.ApplyDarkTitlebar();
    }

    internal void RefreshFamilyList()
    {
        familyList.Items.Refresh();
    }

    private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        var img = (Image) sender;
        var fti = ((AlneNex.One.FamilyReviser.Models.FamilyTypeInfo)img.DataContext);
        if (fti != null)
        {
            if (fti.FamilyHealth != null)
            {
                // The image's top-left corner is converted into this control's coordinates, and
                // the popup is placed at that X and 400 units above that Y.
                Point location = img.TranslatePoint(new Point(0, 0), this);
                _popUp.DataContext = fti;
                _popUp.HorizontalOffset = location.X;
                _popUp.VerticalOffset = location.Y-400;
                _popUp.IsOpen = true;
            }
        }
    }

    private void HealthWindow_Unloaded(object sender, RoutedEventArgs e)
    {
        _vm?.RaiseUnsubscribeFailures();
    }

    private void dgFamilyList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_popUp != null)
        {
            _popUp.IsOpen = false;
        }

    }

    /// <summary>
    /// Only the HealthValue and status columns get custom handling; other columns fall through to
    /// the grid's default sort.
    /// </summary>
    private void dgFamilyList_Sorting(object sender, DataGridSortingEventArgs e)
    {
        var memberName = e.Column.SortMemberPath;
        if (memberName == null)
            return;

        if (memberName != "HealthValue" && memberName != "FamilyHealth.Health")
            return;

        var view = (ListCollectionView) CollectionViewSource.GetDefaultView(familyList.ItemsSource);
       
        // Example: a column that was never sorted has no direction, so the first click takes the
        // else branch and shows Ascending. The next click sees Ascending and switches to
        // Descending.
        if (e.Column.SortDirection == ListSortDirection.Ascending)
        {
            view.CustomSort = new SortCriterion(false);
            e.Column.SortDirection = ListSortDirection.Descending;
        }
        else
        {
            view.CustomSort = new SortCriterion(true);
            e.Column.SortDirection = ListSortDirection.Ascending;
        }

        // Marking the event handled keeps the grid from replacing the custom sort with its own.
        e.Handled = true;
    }

    private void PopupThumb_Loaded(object sender, RoutedEventArgs e)
    {
        if (_popUp == null)
        {
            _popUp = this.popupThumb.Template.FindName("WarningPopup", this.popupThumb) as Popup;
        }
    }
}
