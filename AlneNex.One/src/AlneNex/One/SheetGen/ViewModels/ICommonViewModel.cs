/*
 * Shared view-model surface: an apply command and a label string.
 */
using System.Windows.Input;

namespace AlneNex.One.SheetGen.ViewModels;
public interface ICommonViewModel
{
    ICommand ApplyCmd { get; }
    string LabelString { get; }
}
