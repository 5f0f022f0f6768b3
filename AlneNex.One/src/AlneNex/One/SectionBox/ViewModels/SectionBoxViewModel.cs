/*
 * Backs the section box dialog: it takes the unit and view list from the data service, picks a
 * starting view, and keeps the buffer both as typed text and as a committed number. It forwards
 * Apply and Toggle to the section box provider. Typed text is checked by ValidateBuffer and
 * becomes Buffer only through CommitBuffer, and it is rewritten from Buffer after every commit or
 * revert, so the two stay in step. Choosing a view or turning on duplication proposes a fresh
 * duplicate name. Saved choices are loaded at the end of construction and written back on close,
 * after a final commit.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Revit.Helpers;
using AlneNex.One.SectionBox.Interfaces;
using AlneNex.One.SectionBox.Models;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.SectionBox.Operations;
using AlneNex.One.SectionBox.Settings;
using AlneNex.One.SectionBox.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;
using WindowCommands = AlneNex.One.Commons.UI.Windows.ShowMessage;

namespace AlneNex.One.SectionBox.ViewModels;

public class SectionBoxViewModel : ViewModelBase
{
    private readonly ICustomLogger logger;

    private readonly IDataService service;
    private readonly ISectionBoxProvider serviceProvider;
    private readonly ISettingsService settingsService;
    private string unit;
    private SectionBoxPluginOpened sectionBoxPluginOpened;
    private bool isSelect;

    /// <summary>
    /// Buffer holds the number produced by TryParseAndConvert and fed to ToFormattedString, while
    /// bufferText is what the box shows and may hold input not yet parsed.
    /// </summary>
    private double buffer;
    private string bufferText;
    private CommandBase<Window> applyCommand;
    private ICommand toggleCommand;
    private ICommand duplicateViewCommand;

    private ViewInfo selectedView;
    private ObservableCollection<ViewInfo> views;
    private string duplicateName;
    private bool isDuplicate;
    private bool isVisible;
    private bool isIsolated;

    public SectionBoxViewModel(IDataService service, ISectionBoxProvider serviceProvider
        , ISettingsService settingsService, ICustomLogger logger)
    {
        this.service = service;
        this.serviceProvider = serviceProvider;
        this.settingsService = settingsService;
        // The handler acts only while IsDuplicate is on, moving the selection to the view the
        // provider reports.
        serviceProvider.TaskFinished += ServiceProviderOnTaskFinished;

        this.logger = logger;
        logger.Enter();
        
        Unit = service.GetUnitSymbol();
        Views = service.GetViews();

        // The sort applies only to the default view the dialog binds to; Views keeps the service's
        // order, so the fallback below takes the first view in that order, not alphabetically.
        CollectionViewSource.GetDefaultView(Views).SortDescriptions
            .Add(new SortDescription("Name", ListSortDirection.Ascending));

        // The view named "{3D}" is preferred; an empty list leaves SelectedView null, which
        // disables Apply through OnCanApply.
        SelectedView = Views.FirstOrDefault(vm => vm.Name.Equals("{3D}"))
                       ?? Views.FirstOrDefault();

        // Buffer is still 0 here, so the box starts with a formatted zero until the settings are
        // loaded.
        BufferTxt = service.Context.Document.ToFormattedString(Buffer);
        
        ApplyCommand = new CommandBase<Window>(OnApply, OnCanApply);
        ToggleCommand = new CommandBase(OnToggle, OnCanToggle);

        SectionBoxVisibleChecked = true;

        // Load runs last because it overwrites SelectedView, Buffer and IsolateChecked, which must
        // already hold their defaults and a filled Views list.
        settingsService.Load(this);
        logger.Exit();
    }

    private void ServiceProviderOnTaskFinished(ViewInfo info)
    {
        // Assigning SelectedView below goes through its setter, and with IsDuplicate still on, a
        // new duplicate name is proposed from the new view.
        if (!IsDuplicate) return;
        if (info != null)
        {
            IsSelect = false;
            Views.SelectById(info);
            SelectedView = info; 
        }
    }

    public SectionBoxPluginOpened OpenedStatus
    {
        get => sectionBoxPluginOpened;
        set => sectionBoxPluginOpened = value;
    }

    public string Unit
    {
        get => unit;
        private set => unit = value;
    }
    public ObservableCollection<ViewInfo> Views
    {
        get => views;
        private set
        {
            views = value;
            OnPropertyChanged(() => Views);
        }
    }

    public bool IsSelect
    {
        get => isSelect;
        set => isSelect = value;
    }

    public string BufferTxt
    {
        get => bufferText;
        set => OnPropertyChanged(ref bufferText, value);
    }

    public double Buffer
    {
        get => buffer;
        private set => buffer = value;
    }

    public bool SectionBoxVisibleChecked
    {
        get => isVisible;
        set
        {
            isVisible = value;
            OnPropertyChanged(() => SectionBoxVisibleChecked);
        }
    }
    public bool IsolateChecked
    {
        get => isIsolated;
        set
        {
            isIsolated = value;
            OnPropertyChanged(() => IsolateChecked);
        }
    }

    public string DuplicateName
    {
        get => duplicateName;
        set => OnPropertyChanged(ref duplicateName, value);
    }

    public bool IsDuplicate
    {
        get => isDuplicate;
        set
        {
            OnPropertyChanged(ref isDuplicate, value);
            RefreshDuplicateViewValidation();
        }
    }

    public ViewInfo SelectedView
    {
        get => selectedView;
        set
        {
            // Only a real change re-proposes the name, so assigning the same view keeps a name the
            // user edited.
            if (SetProperty(ref selectedView, value))
            {
                RefreshDuplicateViewValidation();
            }
        }
    }

    

    #region Command Properties

    public CommandBase<Window> ApplyCommand
    {
        get => applyCommand;
        set => applyCommand = value;
    }

    public ICommand ToggleCommand
    {
        get => toggleCommand;
        set => toggleCommand = value;
    }

    public ICommand DuplicateViewCommand
    {
        get => duplicateViewCommand;
        set => duplicateViewCommand = value;
    }
    
    #endregion



    /// <summary>
    /// Validates the current BufferTxt content without mutating domain state.
    /// Returns null on valid (and on empty, which means "keep existing buffer"),
    /// returns an error string on invalid. The view uses this to drive
    /// WPF validation so invalid input blocks 'Apply' and shows inline feedback.
    /// </summary>
    public string ValidateBuffer()
    {
        if (string.IsNullOrWhiteSpace(BufferTxt)) return null;
        double dummy;
        return service.Context.Document.TryParseAndConvert(BufferTxt, out dummy, out string errorMessage) ? null : errorMessage;
    }

    /// <summary>
    /// Commits a valid BufferTxt to the Buffer property and normalizes the
    /// displayed text so the textbox reflects the actually-applied value.
    /// </summary>
    public void CommitBuffer()
    {
        var currentDocument = service.Context.Document;
        // Blank or unparsable text leaves Buffer unchanged, and the text is rewritten from Buffer
        // either way: with Buffer at 0.5 and the text "abc", the box goes back to the formatted
        // 0.5.
        if (!string.IsNullOrWhiteSpace(BufferTxt) && currentDocument.TryParseAndConvert(BufferTxt, out double bufferValue, out _))
        {
            Buffer = bufferValue;
        }

        BufferTxt = currentDocument.ToFormattedString(Buffer);
    }

    public bool TryAddFormulaPrefix(string text, out string prefixedText)
    {
        return service.Context.Document.TryAddFormulaPrefix(text, out prefixedText);
    }

    public void RevertBuffer()
    {
        BufferTxt = service.Context.Document.ToFormattedString(Buffer);
    }

    /// <summary>
    /// The number is set first so that RevertBuffer formats the new value, not the old one.
    /// </summary>
    public void RestoreBuffer(double internalValue)
    {
        Buffer = internalValue;
        RevertBuffer();
    }


    private void OnApply(Window window)
    {
        logger.Enter();

        // Validation comes before CommitBuffer, because CommitBuffer would quietly swap bad text
        // for the old value and Apply would then run with it.
        string bufferError = ValidateBuffer();

        if (bufferError != null)
        {
            bool? result = WindowCommands.Show(bufferError, window, 250);
            logger.Exit();
            return;
        }

        CommitBuffer();

        // The name clash check runs only when duplicating, and a clash stops Apply before the
        // provider is called.
        if (IsDuplicate && DuplicateNameExists())
        {
            bool? result = WindowCommands.Show(StringResources.DuplicateViewTitleExist, window, 250);
            logger.Exit();
            return;
        }

        serviceProvider.ApplySectionBox(service, SelectedView, DuplicateName, IsolateChecked, Buffer);

        logger.Exit();
    }

    private bool DuplicateNameExists()
    {
        // This is an exact, case-sensitive match against every view name.
        foreach (ViewInfo viewInfo in Views)
        {
            if (viewInfo.Name.Equals(DuplicateName))
            {
                return true;
            }
        }

        return false;
    }

    private bool OnCanApply(Window window)
    {
        return SelectedView != null;
    }

    
    private void OnToggle()
    {       
        serviceProvider.ToggleSectionBox(service);
    }

    private bool OnCanToggle(object window = null)
    {
        return service.IsActiveView3D();
    }

    [BindableMethod("OnWindowClosed")]
    public void OnWindowClosed()
    {
        // Committing first means text left in the box is saved if it parses; otherwise the last
        // committed value is saved.
        CommitBuffer();
        settingsService.Save(this);
    }

    private void RefreshDuplicateViewValidation()
    {
        // This runs on every change of IsDuplicate or SelectedView and overwrites DuplicateName,
        // so any name the user typed is replaced; the proposal is built from all view names, the
        // selected name and the invalid characters.
        if (IsDuplicate && SelectedView != null)
        {
            DuplicateName = NameHelper.BuildValidDuplicateName(
                Views.Select(v => v.Name).ToList(),
                SelectedView.Name,
                ViewConstants.InvalidViewNameCharacters);
            return;
        }

        DuplicateName = string.Empty;
    }
}
