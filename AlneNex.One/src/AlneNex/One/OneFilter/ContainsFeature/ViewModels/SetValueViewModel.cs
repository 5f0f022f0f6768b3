/*
 * Collects the elements of the given containers, finds the writable string parameters they all
 * share, and offers them as a searchable list; applying hands the elements, Choice and the chosen
 * parameter to a progress window that does the writing. Construction runs Init once, which fills
 * Parameters through GetParameters, warns about elements that yielded no writable string
 * parameter, attaches the name-and-kind filter to the default collection view and sets Choice to
 * 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.Revit.Extensions;
using Support;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

public class SetValueViewModel : ViewModelBase
{
    private readonly UIDocument _uidoc;

    private ObservableCollection<ParameterViewModel> _parameters = null!;
    private ICollectionView _parametersCollection = null!;

    /// <summary>
    /// Keyed by ContainedElementComparer, so an element listed in several containers is kept once,
    /// with the first entry winning through TryAdd.
    /// </summary>
    private readonly ConcurrentDictionary<ContainedElement, Element> _elementsDic;
    /// <summary>
    /// Filled by GetParameters with names of elements that yielded no writable string parameter;
    /// read by Init right after.
    /// </summary>
    private readonly List<string> _sharedParamErrors = new();

    private ParameterViewModel _selectedParameter = null!;
    private int _choice;
    private string _searchText = null!;
    private bool _applyButtonEnabled;

    public SetValueViewModel(UIDocument uidoc, IEnumerable<ElementsContainer> containers, Window parent)
    {
        _uidoc = uidoc;
        _elementsDic = new ConcurrentDictionary<ContainedElement, Element>(new ContainedElementComparer());
        Owner = parent;

        foreach (var container in containers)
        foreach (var element in container.ContainedElements)
            _elementsDic.TryAdd(element, _uidoc.Document.GetElement(new ElementId(element.ElementId)));

        Init();
    }

    private Window Owner { get; }

    public CommandBase<Window> ApplyCommmand => new(ApplyCommmandExecute);

    public ObservableCollection<ParameterViewModel> Parameters
    {
        get => _parameters;
        set
        {
            _parameters = value;
            OnPropertyChanged(() => Parameters);
        }
    }

    public ICollectionView ParametersCollection
    {
        get => _parametersCollection;
        set
        {
            _parametersCollection = value;
            OnPropertyChanged(() => ParametersCollection);
        }
    }

    public int Choice
    {
        get => _choice;
        set
        {
            _choice = value;
            OnPropertyChanged(() => Choice);
        }
    }

    public ParameterViewModel SelectedParameter
    {
        get => _selectedParameter;
        set
        {
            _selectedParameter = value;
            OnPropertyChanged(() => SelectedParameter); 
            // Also announces ApplyButtonEnabled so a bound Apply button re-reads it whenever the
            // selection changes.
            OnPropertyChanged(() => ApplyButtonEnabled);
        }
    }

    public string SearchText
    {
        get => _searchText;
        set
        {
            _searchText = value;
            OnPropertyChanged(() => SearchText);
        }
    }

    public bool ApplyButtonEnabled
    {
        get => _applyButtonEnabled;
        set
        {
            _applyButtonEnabled = value;
            OnPropertyChanged(() => ApplyButtonEnabled);
        }
    }

    private void Init()
    {
        var parameters = GetParameters(_elementsDic.Values, StorageType.String).ToList();

        // With any such names the user is warned, with singular or plural wording by count, and
        // the list keeps group order instead of being sorted by name.
        if (_sharedParamErrors.Any())
        {
            if (_sharedParamErrors.Count() > 1)
                _ = ("Could not retrieve data from these shared parameters: \n" +
                     _sharedParamErrors.Aggregate((s, s1) => s + ", " + s1)).CueMessageBox(Owner, 250);
            else
                _ = ("Could not retrieve data from this shared parameter: \n" +
                     _sharedParamErrors.Aggregate((s, s1) => s + ", " + s1)).CueMessageBox(Owner, 250);
        }
        else
        {
            parameters = parameters.OrderBy(p => p.Definition.Name).ToList();
        }

        Parameters = parameters.Select(a => new ParameterViewModel(a)).ToObservableCollection();

        ParametersCollection = CollectionViewSource.GetDefaultView(Parameters);
        ParametersCollection.Filter += FilterPredicate;

        Choice = 1;
    }

    private void ApplyCommmandExecute(Window window)
    {
        // The progress window gets the elements, Choice and the selected parameter before it is
        // owned and shown modelessly, so this dialog stays open meanwhile.
        var progressWindow = new ApplyingValueProgressWindow(_uidoc);
        progressWindow.Elements = _elementsDic;
        progressWindow.Choice = Choice;
        progressWindow.SelectedParameter = SelectedParameter!;
        progressWindow.Owner = window;
        progressWindow.Show();
    }


    /// <summary>
    /// With no lists the result is empty; each later list is intersected with the running result under
    /// comparer, so only items found in every list survive, evaluated lazily when enumerated.
    /// </summary>
    private IEnumerable<G> Intersect<G>(IList<List<G>> a, IEqualityComparer<G> comparer)
    {
        IEnumerable<G> result = a.FirstOrDefault() ?? new List<G>();

        for (var i = 1; i < a.Count; i++)
            result = a[i].Intersect(result, comparer);

        return result;
    }

    private IEnumerable<Parameter> GetParameters(IEnumerable<Element> elements, StorageType type)
    {
        var result = new List<List<Parameter>>();
        // Elements are grouped by type id; a key of -1 is the invalid id, meaning elements without
        // a type.
        var castedDic = elements
            .GroupBy(e => e.GetTypeId().Value)
            .ToDictionary(a => a.Key, a => a.ToList());

        var wasShared = false;
        foreach (var sharedDic in castedDic)
        {
            var param = new List<Parameter>();

            // Untyped elements are all scanned and their parameters pooled into one list, so this
            // group keeps a parameter if any of its elements has it.
            if (sharedDic.Key == -1)
            {
                foreach (var element in sharedDic.Value)
                {
                    foreach (var p in element.GetParameters(false))
                        if (p.StorageType == type) 
                            if (!p.IsReadOnly)
                            {
                                param.Add(p);
                                wasShared = true;
                            }

                    var name = element.Name;
                    if (!wasShared)
                        if (!_sharedParamErrors.Contains(name))
                            _sharedParamErrors.Add(name);
                    wasShared = false;
                }
            }
            else
            {
                // For typed groups only one element is scanned, skipping project-information
                // elements; a group made only of them adds no list and so does not narrow the
                // intersection.
                var element = sharedDic.Value.First();

                if (element != null)
                {
                    if (element.Category != null && element.Category.IsProjectInfo())
                    {
                        element = sharedDic.Value.FirstOrDefault(p => !p.Category.IsProjectInfo());
                        if (element is null)
                        {
                            wasShared = false;
                            continue;
                        }
                    }

                    foreach (var p in element.GetParameters(false))
                        if (p.StorageType == type)
                            if (!p.IsReadOnly)
                            {
                                param.Add(p);
                                wasShared = true;
                            }
                }

                var name = sharedDic.Value.First().Name;
                if (!wasShared)
                    if (!_sharedParamErrors.Contains(name))
                        _sharedParamErrors.Add(name);

                wasShared = false;
            }

            // Example: one type group with writable string parameters Mark and Comments and
            // another with Comments and Description give Comments alone, as matched by
            // ParamComparer.
            result.Add(param);
        }
        return Intersect(result, new ParamComparer());
    }

    /// <summary>
    /// Matching is case-sensitive and also runs on the kind name, so typing Shared shows every
    /// shared parameter while mark does not match Mark; a blank search shows all rows.
    /// </summary>
    private bool FilterPredicate(object x)
    {
        if (x is not ParameterViewModel pvm)
            return false;

        return string.IsNullOrWhiteSpace(SearchText) || pvm.Name.Contains(SearchText) || pvm.ParamType.ToString().Contains(SearchText);
    }
}
