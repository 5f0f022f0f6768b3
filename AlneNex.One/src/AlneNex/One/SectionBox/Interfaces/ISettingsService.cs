/*
 * Loads settings into a SectionBoxViewModel and saves them from it.
 */
using AlneNex.One.SectionBox.ViewModels;

namespace AlneNex.One.SectionBox.Interfaces;
public interface ISettingsService
{
    void Load(SectionBoxViewModel viewModel);
    void Save(SectionBoxViewModel viewModel);
}
