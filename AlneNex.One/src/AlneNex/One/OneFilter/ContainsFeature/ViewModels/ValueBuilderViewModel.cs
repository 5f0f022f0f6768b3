/*
 * Backs a dialog that builds one text value for each selected element from an ordered list of
 * parameters. The constructor fills AvailableParams with the parameters common to the selected
 * elements, puts a few of them and a Name pseudo-field into UsedParams, and keeps the project
 * information parameters aside in _allParams. The move commands shift rows between the two
 * observable collections and reorder UsedParams, using the selections the view supplies.
 * ApplyCommand then reads each used field for every container, joins the values with the optional
 * separator into OutputField and closes the window.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.UI;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Models;
using System.Collections.ObjectModel;
using System.Windows;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using Support;


namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

public class ValueBuilderViewModel : ViewModelBase
{
    private readonly Document _document;
    private ObservableCollection<ParameterViewModel> _availableParams = new();
    /// <summary>
    /// Rows for the project information parameters, built once in the constructor. They enter
    /// AvailableParams only through ProjectParamsCommand or ReloadCommand, and the same instances
    /// are reused each time.
    /// </summary>
    private readonly List<ParameterViewModel> _allParams;
    private ObservableCollection<ParameterViewModel> _usedParams = new();

    private readonly IEnumerable<ElementsContainer> _containers;
    /// <summary>
    /// Set by the view from the list selections; every command treats null as nothing selected.
    /// </summary>
    private IList<ParameterViewModel> _selectedUsedParams;
    private IList<ParameterViewModel> _selectedAvailableParams;
    private string _fieldSeparator;
    private bool _fieldSeparatorChecked;
    private bool _projectParamsChecked;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="doc">Current Document</param>
    /// <param name="containers">Selected Containers</param>
    public ValueBuilderViewModel(Document doc, IEnumerable<ElementsContainer> containers)
    {
        _document = doc;
        _containers = containers;
        // Groups the chosen elements by their owning document, so each document gives one
        // parameter list to the intersection below.
        var docElms = containers.GroupBy(x => x.ContainerElement.Document)
            .ToDictionary(x => x.Key, x => x.Select(y => y.ContainerElement).ToList());
        _usedParams = new ObservableCollection<ParameterViewModel>();
        _availableParams = new ObservableCollection<ParameterViewModel>();

        // Parameters with StorageType.None hold no value to read, so they are left out here and in
        // the per-document lists.
        _allParams = _document.ProjectInformation.GetAllParameters(true)
        .Where(p => p.StorageType != StorageType.None)
        .Select(p => new ParameterViewModel(p, true))
        .ToList();

        // Getting common parameters
        List<List<Parameter>> allParamList = new List<List<Parameter>>();
        foreach (var elm in docElms)
        {
            var paramList = new List<Parameter>();
            // Only the first element of each document is inspected. A parameter counts as common
            // when it exists on that element in every document group.
            var firstElement = elm.Value.First();
            foreach (Parameter p in firstElement.GetAllParameters(true))
            {
                if (p.StorageType == StorageType.None) continue;
                paramList.Add(p);
            }
            allParamList.Add(paramList);
        }
        // Intersects the per-document lists with FieldComparer and sorts them by definition name.
        // Parameters whose definition is not an InternalDefinition are dropped.
        foreach (var param in IntersectAll(allParamList, new FieldComparer())
            .OrderBy(x => x.Definition.Name))
        {
            var definition = param.Definition as InternalDefinition;
            if (definition is not null)
            {
                // These three built-in parameters start in the used list; every other common
                // parameter starts as available.
                if (definition.BuiltInParameter == BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM
                    || definition.BuiltInParameter == BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM
                    || definition.BuiltInParameter == BuiltInParameter.WALL_KEY_REF_PARAM)
                {
                    UsedParams.Add(new ParameterViewModel(param, false));
                }
                else
                {
                    AvailableParams.Add(new ParameterViewModel(param, false));
                }
            }
        }

        // Adds the Name pseudo-field (ParamType.NA) when the first container's element has a name.
        // This needs at least one container, because First throws on an empty sequence.
        if (containers.First().ContainerElement.Name is not null)
        {
            UsedParams.Add(new ParameterViewModel("Name", ParamType.NA));
        }


        // Replaces the collection through the setter so the view is notified. Descending name
        // order means names B and A end up as B, A.
        UsedParams = new ObservableCollection<ParameterViewModel>(
            UsedParams.OrderByDescending(x => x.Name));
        FieldSeparatorChecked = true;
        FieldSeparator = "_";
    }

    #region Properties
    public string FieldSeparator
    {
        get => _fieldSeparator;
        set
        {
            _fieldSeparator = value;
            OnPropertyChanged(() => FieldSeparator);
        }
    }

    public ObservableCollection<ParameterViewModel> AvailableParams
    {
        get => _availableParams;
        set
        {
            _availableParams = value;
            OnPropertyChanged(() => AvailableParams);
        }
    }

    public ObservableCollection<ParameterViewModel> UsedParams
    {
        get => _usedParams;
        set
        {
            _usedParams = value;
            OnPropertyChanged(() => UsedParams);
        }
    }

    public IList<ParameterViewModel> SelectedUsedParams
    {
        get
        {
            return _selectedUsedParams;
        }
        set
        {
            _selectedUsedParams = value;
            OnPropertyChanged(() => SelectedUsedParams);
        }
    }

    public IList<ParameterViewModel> SelectedAvailableParams
    {
        get
        {
            return _selectedAvailableParams;
        }
        set
        {
            _selectedAvailableParams = value;
            OnPropertyChanged(() => SelectedAvailableParams);
        }
    }

    public bool FieldSeparatorChecked
    {
        get => _fieldSeparatorChecked;
        set
        {
            _fieldSeparatorChecked = value;
            OnPropertyChanged(() => FieldSeparatorChecked);
        }
    }

    public bool ProjectParamsChecked
    {
        get => _projectParamsChecked;
        set
        {
            _projectParamsChecked = value;
            OnPropertyChanged(() => ProjectParamsChecked);
        }
    }
    #endregion

    #region Commands

    /// <summary>
    /// Moves every selected available row to the end of the used list, in selection order; the
    /// double-click command below does the same.
    /// </summary>
    public CommandBase AvailableToUsedCommand
    {
        get => new(() =>
        {
            if (SelectedAvailableParams is not null)
            {
                foreach (var param in SelectedAvailableParams)
                {
                    UsedParams.Add(param);
                    AvailableParams.Remove(param);
                }
            }

        });
    }      

    public CommandBase AvailableDoubleClickCommand
    {
        get => new(() =>
        {
            if (SelectedAvailableParams is not null)
            {
                foreach (var param in SelectedAvailableParams)
                {
                    UsedParams.Add(param);
                    AvailableParams.Remove(param);
                }
            }

        });
    }

    /// <summary>
    /// Returns the selected used rows to the end of the available list, as UsedToAvailableCommand
    /// does.
    /// </summary>
    public CommandBase UsedDoubleClickCommand
    {
        get => new(() =>
        {
            if (SelectedUsedParams is not null)
            {
                foreach (var param in SelectedUsedParams)
                {
                    AvailableParams.Add(param);
                    UsedParams.Remove(param);
                }
            }
        });
    }

    public CommandBase UsedToAvailableCommand
    {
        get => new(() =>
        {
            if (SelectedUsedParams is not null)
            {
                foreach (var param in SelectedUsedParams)
                {
                    AvailableParams.Add(param);
                    UsedParams.Remove(param);
                }
            }
        });
    }

    public CommandBase MoveToBeginingCommand
    {
        get => new(() =>
        {
            if (SelectedUsedParams is not null)
            {
                // Takes the selection in current list order, so each move lands in the next slot
                // from the top without disturbing the rows already placed. For [a,b,c,d] with c
                // and a selected, a stays at 0 and c goes to 1, giving [a,c,b,d].
                var ordered = SelectedUsedParams.OrderBy(x => UsedParams.IndexOf(x)).ToList();
                int i = 0;
                foreach (var prm in ordered.ToList())
                {
                    UsedParams.Move(UsedParams.IndexOf(prm), i++);
                }
            }
        });
    }

    public CommandBase MoveUpCommand
    {
        get => new(() =>
        {
            if (SelectedUsedParams is not null)
            {
                // Shifts each selected row up one place, top-most first. When a selected row is
                // already at index 0 the loop stops, so for [a,b,c] with a and c selected nothing
                // moves.
                foreach (var param in SelectedUsedParams.OrderBy(x => UsedParams.IndexOf(x)).ToList())
                {
                    int oldIndex = UsedParams.IndexOf(param);
                    int newIndex = oldIndex - 1;
                    if (newIndex < 0) break;
                    UsedParams.Move(oldIndex, newIndex);
                }
            }
        });
    }

    public CommandBase MoveDownCommand
    {
        get => new(() =>
        {
            if (SelectedUsedParams is not null)
            {
                // Works like MoveUpCommand from the bottom-most row upward. The loop stops when a
                // selected row is already last.
                foreach (var param in SelectedUsedParams.OrderByDescending(x => UsedParams.IndexOf(x)).ToList())
                {
                    int oldIndex = UsedParams.IndexOf(param);
                    int newIndex = oldIndex + 1;
                    if (newIndex >= UsedParams.Count) break;
                    UsedParams.Move(oldIndex, newIndex);
                }
            }
        });
    }

    public CommandBase MoveToEndCommand
    {
        get => new(() =>
        {
            if (SelectedUsedParams is not null)
            {
                // Fills slots from the end, starting with the lowest selected row. For [a,b,c,d]
                // with a and c selected, c moves to 3 giving [a,b,d,c], then a moves to 2 giving
                // [b,d,a,c].
                var ordered = SelectedUsedParams.OrderByDescending(x => UsedParams.IndexOf(x)).ToList();
                int i = UsedParams.Count - 1;
                foreach (var prm in ordered.ToList())
                {
                    UsedParams.Move(UsedParams.IndexOf(prm), i--);
                }
            }
        });
    }

    public CommandBase<Window> ApplyCommand
    {
        get => new((window) =>
        {
            // For every container, the used fields are read in their list order and joined, and
            // the text is stored in OutputField before the window passed as the command parameter
            // is closed.
            foreach (var container in _containers)
            {
                List<string> fieldsList = new();
                foreach (var param in UsedParams)
                {
                    // Rows flagged IsBuiltInParam are read from the document's project
                    // information, so every container gets the same value for them.
                    if (param.IsProjectInfo)
                    {
                        Parameter p = _document.ProjectInformation.get_Parameter(param.ParameterDefinition);
                        if (p is not null && p.HasValue)
                        {
                            fieldsList.Add(p.AsValueString());
                        }
                    }
                    else
                    {
                        // The NA row is the Name pseudo-field and takes the element's name.
                        if (param.ParamType == ParamType.NA)
                        {
                            fieldsList.Add(container.ContainerElement.Name.ToString());
                        }
                        else
                        {
                            Parameter p = container.ContainerElement.get_Parameter(param.ParameterDefinition);
                            // A field with no parameter or no value is skipped, so it adds no
                            // empty piece and no doubled separator.
                            if (p is not null && p.HasValue)
                            {
                                fieldsList.Add(p.AsValueString());
                            }
                        }
                    }
                }

                // With values A and 12, the result is A_12 when the separator is checked and set
                // to underscore, and A12 when it is unchecked.
                string parts = string.Join((FieldSeparatorChecked ? FieldSeparator : ""), fieldsList);

                container.OutputField = parts;
            }
            window.Close();
        });
    }

    public CommandBase ReloadCommand
    {
        get => new(() =>
        {
            // Used rows not flagged IsBuiltInParam go back to the available list and the used list
            // is emptied. Then the available rows are sorted by name, the IsBuiltInParam rows are
            // removed, and every project information row is appended after the sorted part.
            foreach (var param in UsedParams)
            {
                if (!param.IsProjectInfo)
                {
                    AvailableParams.Add(param);
                }
            }
            UsedParams.Clear();

            var available = AvailableParams.OrderBy(x => x.Name).ToList();
            available.RemoveAll(x => x.IsProjectInfo);
            available.AddRange(_allParams);
            // A new collection is assigned so the setter raises the change for the view.
            AvailableParams = new ObservableCollection<ParameterViewModel>(available);
        });
    }

    public CommandBase ProjectParamsCommand
    {
        get => new(() =>
        {
            // Acts on the current ProjectParamsChecked value. When it is unchecked, the project
            // information rows are removed from the available list only. When it is checked, each
            // row that is in neither list is added back, so none is duplicated.
            if (!ProjectParamsChecked)
            {
                foreach (var item in _allParams)
                {
                    if (AvailableParams.Contains(item))
                    {
                        AvailableParams.Remove(item);
                    }
                }
            }
            else
            {
                foreach (var item in _allParams)
                {
                    if (!UsedParams.Contains(item))
                    {
                        if (!AvailableParams.Contains(item))
                        {
                            AvailableParams.Add(item);
                        }
                    }
                }
            }
        });
    }
    #endregion

    #region Heler Methods
    /// <summary>
    /// Needs at least one list. Each step keeps the items of the next list that the comparer finds
    /// in the result so far, and nothing runs until the caller enumerates. For {a,b,c}, {b,c,d},
    /// {c,b} the result is c, b, in the order of the last list.
    /// </summary>
    private IEnumerable<T> IntersectAll<T>(IList<List<T>> lists, IEqualityComparer<T> comparer)
    {
        IEnumerable<T> enumerable = lists.First();
        for (int i = 1; i < lists.Count(); i++)
        {
            enumerable = lists[i].Intersect(enumerable, comparer);
        }
        return enumerable;
    }

    #endregion    
}
