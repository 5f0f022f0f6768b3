/*
 * Hosts the parameter browser window. The constructor builds a view model from the parameter store
 * and category collector, binds captions, makes it the data context, positions the window and
 * records it as the current instance. Closing clears that instance, highlight isolation and the
 * category cache.
 */
using System;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneParameter.Collectors;
using AlneNex.One.OneParameter.Stores;
using AlneNex.One.OneParameter.ViewModel;
using System.Windows;
using System.Windows.Controls;
using AlneNex.Revit.Isolation;
using Support;

namespace AlneNex.One.OneParameter.UI;

/// <summary>
/// Interaction logic for OneParameterUI.xaml
/// </summary>
public partial class OneParameterUI : AlneNexWindow
{
    internal static OneParameterUI CurrentOneParameterWindow { get; set; }

    public OneParameterUI(ParameterStore paramStore, CategoriesCollector categoriesCollector)
    {
        InitializeComponent();
        
        var viewModel = new ViewModelOneParameter(paramStore, categoriesCollector);
        viewModel.BindCaptions(this);
        DataContext = viewModel;
        
        this.SetWindowPosition();
        InitializeViewModel(this, "OneParameter");
        
        // Assigned last, so the static reference only ever points to a fully initialized window;
        // Wnd_Closed resets it to null.
        CurrentOneParameterWindow = this;
    }

    protected override void ApplyLicense(bool isLicenseValid)
    {
        if (!isLicenseValid)
        {
            BlackOut();
        }
    }

    private void Wnd_Closed(object sender, EventArgs e)
    {
        CurrentOneParameterWindow = null;
        GlobalHighlighter.ClearIsolation();
        CategoryCache.ClearCache();
    }
}
