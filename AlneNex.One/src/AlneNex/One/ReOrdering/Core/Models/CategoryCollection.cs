/*
 * A bindable model of one category entry. Only IsSelected raises change notification, and only
 * when its value actually changes, so bound check boxes refresh without repeated events. The other
 * members are plain storage for the category id, name, type names, system-family flag, elements
 * and annotations keyed by a long.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.Models;

public class CategoryCollection : ModelBase
{
    private bool _isSelected;
    private int _id;
    private string _name;
    private List<string> _catType;
    private bool _isSystemFamily;
    private Dictionary<long, List<Element>> _addedAnnotation;
    /// <summary>
    /// ListOfElements starts as an empty list. CatType and AddedAnnotation stay null until they are
    /// assigned.
    /// </summary>
    private List<Element> _listOfElements = new List<Element>();

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (_isSelected == value)
            {
                return;
            }

            _isSelected = value;
            OnPropertyChanged();
        }
    }

    public List<Element> ListOfElements
    {
        get => _listOfElements;
        set => _listOfElements = value;
    }

    public int Id
    {
        get => _id;
        set => _id = value;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public List<string> CatType
    {
        get => _catType;
        set => _catType = value;
    }

    public bool IsSystemFamily
    {
        get => _isSystemFamily;
        set => _isSystemFamily = value;
    }

    public Dictionary<long, List<Element>> AddedAnnotation
    {
        get => _addedAnnotation;
        set => _addedAnnotation = value;
    }
}
