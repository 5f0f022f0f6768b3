/*
 * Bindable state for one level or reference-plane condition. It keeps two source lists, levels and
 * reference planes, and exposes whichever the selected title index picks as Information. Setting
 * SelectedTitle clears the current pick, hides the drop-down and empties the filter text before
 * swapping the shown list, then raises change notices so bound controls refresh. The two source
 * lists raise no notices, so they must be filled before SelectedTitle is set for the swap to see
 * them.
 */
#nullable disable
using System.Collections.Generic;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.Enums;

namespace AlneNex.One.OneFilter.LevelsFeature.Model;

public class ConditionInformation : ModelBase
{
    private bool _isDropDownVisible;

    private int _selectedLevelConditionIndex;

    private string _filterText;

    private int _selectedIndex;

    private ElementInformation _selectedInformation;

    private List<ElementInformation> _levelInformation = new List<ElementInformation>();

    private List<ElementInformation> _rpInformation = new List<ElementInformation>();

    /// <summary>
    /// Backs Information, the list currently offered to the user.
    /// </summary>
    private List<ElementInformation> _title;

    public string FilterText
    {
        get
        {
            return _filterText;
        }
        set
        {
            _filterText = value;
            OnPropertyChanged("FilterText");
        }
    }

    /// <summary>
    /// Holds an index with no range check here.
    /// </summary>
    public int LevelCondition
    {
        get
        {
            return _selectedLevelConditionIndex;
        }
        set
        {
            _selectedLevelConditionIndex = value;
            OnPropertyChanged("LevelCondition");
        }
    }

    public bool IsDropDownVisible
    {
        get
        {
            return _isDropDownVisible;
        }
        set
        {
            _isDropDownVisible = value;
            OnPropertyChanged("IsDropDownVisible");
        }
    }

    public int SelectedTitle
    {
        get
        {
            return _selectedIndex;
        }
        set
        {
            _selectedIndex = value;
            // The reset runs first so a choice from the old list never stays selected against the
            // new one.
            ResetSelection();
            UpdateInformation();
            OnPropertyChanged("SelectedTitle");
        }
    }

    public ElementInformation SelectedInformation
    {
        get
        {
            return _selectedInformation;
        }
        set
        {
            _selectedInformation = value;
            OnPropertyChanged("SelectedInformation");
        }
    }

    /// <summary>
    /// Replacing this list raises no notice and does not refresh Information; new contents appear
    /// only after the next SelectedTitle assignment.
    /// </summary>
    public List<ElementInformation> LevelInformation
    {
        get
        {
            return _levelInformation;
        }
        set
        {
            _levelInformation = value;
        }
    }

    public List<ElementInformation> RpInformation
    {
        get
        {
            return _rpInformation;
        }
        set
        {
            _rpInformation = value;
        }
    }

    public List<ElementInformation> Information
    {
        get
        {
            return _title;
        }
        set
        {
            _title = value;
            OnPropertyChanged("Information");
        }
    }

    private void ResetSelection()
    {
        SelectedInformation = null;
        IsDropDownVisible = false;
        FilterText = string.Empty;
    }

    private void UpdateInformation()
    {
        if (SelectedTitle == 0)
        {
            // A copy is made so edits to Information leave the source list intact. Index 0 picks
            // levels; any other value, such as 1 or -1, picks reference planes.
            Information = new List<ElementInformation>(LevelInformation);
        }
        else
        {
            Information = new List<ElementInformation>(RpInformation);
        }
    }
}
