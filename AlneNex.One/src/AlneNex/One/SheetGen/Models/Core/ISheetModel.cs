/*
 * What the sheet tools know of any sheet row, placed or placeholder: its ids, number and name, its
 * update state and its parameter values, and the numbers the final renumbering has given it.
 */
using System.Collections.Generic;

namespace AlneNex.One.SheetGen;

public interface ISheetModel
{
    /// <summary>
    /// The sheet's element id in the document; zero or less while the row is not created.
    /// </summary>
    long SheetId { get; set; }

    /// <summary>
    /// The document sheet a new row is made from; zero or less when there is none.
    /// </summary>
    long TemplateSheetId { get; set; }

    string SheetNumber { get; set; }
    string Name { get; set; }
    bool Selected { get; set; }
    UpdateStates UpdateState { get; set; }
    UpdateStates PreviousStatus { get; }
    List<ParameterModel> Parameters { get; set; }

    /// <summary>
    /// The number the document holds after the last final renumbering.
    /// </summary>
    string CommittedNumber { get; set; }

    /// <summary>
    /// The number the sheet held before the final renumbering had to free it.
    /// </summary>
    string TempSheetNumberHolder { get; set; }

    ParameterModel FindParameter(SelectionParameter parameter, bool isProjectInformation);

    void AddParameter(ParameterModel parameter);
}
