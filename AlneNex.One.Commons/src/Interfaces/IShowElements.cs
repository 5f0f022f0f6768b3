using System.Collections.Generic;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.Interfaces
{
    /// <summary>
    /// Functionalities for highlighting <see cref="Element"/>s in the Revit model,
    /// using the ESC key, the <see cref="UIDocument.Selection"/>
    /// or a <see cref="DataGrid"/>.
    /// </summary>
    public interface IShowElements
    {
        /// <summary>
        /// Highlight the elements in the Revit model.
        /// </summary>
        void ShowHighlightedItems(List<Report> selectedItems);
    }
}
