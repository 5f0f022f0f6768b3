/*
 * The view model of the parameters window when it moves revision columns: the chosen entries of its
 * two lists.
 */
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.ViewModels;

public interface IRevisionParametersWindowViewModel
{
    IList<RevisionParameter> SelectedAvailableParams { get; set; }

    IList<RevisionParameter> SelectedUsedParams { get; set; }
}
