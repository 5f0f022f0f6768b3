/*
 * Backs the aligner window: the views placed on sheets, the reference picked among them, the
 * targets ticked in the list, the alignment mode and whether the scope box and the titles are
 * aligned too. Align hands these to the provider as AlignSettings; the reference itself is never
 * one of its targets. When the provider reports the run finished, the list is read again with the
 * same reference and ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.ViewAligner.Data.Models;
using AlneNex.One.ViewAligner.Interfaces;
using AlneNex.One.ViewAligner.Services;
using AlneNex.Revit.SheetsAndViews.Models;

namespace AlneNex.One.ViewAligner.ViewModels;

public class ViewAlignerViewModel : ViewModelBase
{
    private readonly DataService dataService;
    private readonly IViewAlignProvider viewAlignProvider;
    private readonly ICustomLogger logger;

    private List<ViewInfo> views;
    private ViewInfo referenceView;
    private AlignmentMode alignmentMode = AlignmentMode.Viewport;
    private bool applyScopeBox;
    private bool alignTitles;

    public ViewAlignerViewModel(DataService dataService, IViewAlignProvider viewAlignProvider, ICustomLogger logger)
    {
        this.dataService = dataService;
        this.viewAlignProvider = viewAlignProvider;
        this.logger = logger;
        viewAlignProvider.TaskFinished += Reload;
        Reload();
    }

    public List<ViewInfo> Views
    {
        get => views;
        private set => SetProperty(ref views, value);
    }

    public ViewInfo ReferenceView
    {
        get => referenceView;
        set => SetProperty(ref referenceView, value, () =>
        {
            if (value != null) value.IsChecked = false;
        });
    }

    public IReadOnlyList<AlignmentMode> AlignmentModes { get; } = Enum.GetValues<AlignmentMode>();

    public AlignmentMode AlignmentMode
    {
        get => alignmentMode;
        set => SetProperty(ref alignmentMode, value);
    }

    public bool ApplyScopeBox
    {
        get => applyScopeBox;
        set => SetProperty(ref applyScopeBox, value);
    }

    public bool AlignTitles
    {
        get => alignTitles;
        set => SetProperty(ref alignTitles, value);
    }

    public List<ViewInfo> TargetViews => Views.Where(v => v.IsChecked && v != ReferenceView).ToList();

    public bool CanAlign => ReferenceView != null && TargetViews.Count > 0;

    [BindableMethod("Align")]
    public void Align()
    {
        if (!CanAlign) return;
        logger?.Info($"Aligning {TargetViews.Count} views to {ReferenceView.Name}");
        viewAlignProvider.Align(new AlignSettings
        {
            ReferenceView = ReferenceView,
            TargetViews = TargetViews,
            AlignmentMode = AlignmentMode,
            ApplyScopeBox = ApplyScopeBox,
            AlignTitles = AlignTitles,
        });
    }

    [BindableMethod("Reload")]
    public void Reload()
    {
        var ticked = new HashSet<long>(Views?.Where(v => v.IsChecked).Select(v => v.Id) ?? Enumerable.Empty<long>());
        var referenceId = ReferenceView?.Id;
        Views = dataService.GetPlacedViews();
        foreach (var view in Views)
        {
            view.IsChecked = ticked.Contains(view.Id);
        }

        ReferenceView = Views.FirstOrDefault(v => v.Id == referenceId);
    }
}
