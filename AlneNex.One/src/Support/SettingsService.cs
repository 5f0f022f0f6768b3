/*
 * Keeps the dialog's last view, buffer and isolate choice in a settings file between sessions.
 * Load works on a fully built view model, and a missing or unreadable file leaves the defaults
 * untouched. Each value is restored on its own, so a view that no longer exists does not stop the
 * buffer and isolate flag from coming back. Save creates the folder first and logs, rather than
 * throws, when that fails.
 */
using System;
using System.Linq;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.SectionBox;
using AlneNex.One.SectionBox.Interfaces;
using AlneNex.One.SectionBox.Models;
using AlneNex.One.SectionBox.Settings.Dto;
using AlneNex.One.SectionBox.ViewModels;

namespace Support;

/// <summary>
/// Loads and saves the persisted plugin state of the Section Box plugin.
/// </summary>
internal partial class SettingsService : ISettingsService
{
    private readonly ISerializationService serializationService;
    private readonly ICustomLogger logger;

    public SettingsService(ISerializationService serializationService, ICustomLogger logger)
    {
        this.serializationService = serializationService;
        this.logger = logger;
    }

    public void Load(SectionBoxViewModel viewModel)
    {
        logger.Enter();

        string path = SettingsFilePath();
        if (!System.IO.File.Exists(path))
        {
            logger.Info($"No settings file found at '{path}'. The default settings are used.");
            logger.Exit();
            return;
        }

        SectionBoxDto dto = serializationService.DeserializeFromFile<SectionBoxDto>(path);
        if (dto == null)
        {
            logger.Info($"The settings file '{path}' could not be read. The default settings are used.");
            logger.Exit();
            return;
        }

        logger.Info($"Settings read from '{path}': {Describe(dto)}.");

        // The view is matched by name, because Save stores SelectedView.Name in ViewName; with
        // no match, the current selection stays.
        ViewInfo matching = viewModel.Views
            .FirstOrDefault(view => view.Name == dto.ViewName);
        if (matching != null)
        {
            viewModel.SelectedView = matching;
        }
        else
        {
            logger.Info($"The saved view '{dto.ViewName}' is not available in this document. The view '{viewModel.SelectedView?.Name ?? StringResources.ViewResetNoView}' is kept.");
        }

        // RestoreBuffer sets the number and rewrites the box text from it with the document's
        // formatting.
        viewModel.RestoreBuffer(dto.BufferInternalUnits);
        viewModel.IsolateChecked = dto.IsolateChecked;

        logger.Info($"Settings restored: view '{viewModel.SelectedView?.Name ?? StringResources.ViewResetNoView}', buffer '{viewModel.BufferTxt}', isolate '{viewModel.IsolateChecked}'.");
        logger.Exit();
    }

    public void Save(SectionBoxViewModel viewModel)
    {
        logger.Enter();

        string path = SettingsFilePath();

        SectionBoxDto dto = new SectionBoxDto
        {
            ViewName = viewModel.SelectedView?.Name ?? FallbackViewName(path),
            BufferInternalUnits = viewModel.Buffer,
            IsDuplicate = viewModel.IsDuplicate,
            DuplicateName = viewModel.DuplicateName,
            IsolateChecked = viewModel.IsolateChecked
        };

        try
        {
            // CreateDirectory does nothing when the folder already exists; any failure here ends
            // Save without writing.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        }
        catch (Exception exception)
        {
            logger.Error(exception);
            logger.Exit();
            return;
        }

        // SerializeToFile reports failure through its result, and the log then records whether the
        // folder exists.
        if (serializationService.SerializeToFile(dto, path))
        {
            logger.Info($"Settings saved to '{path}': {Describe(dto)}.");
        }
        else
        {
            logger.Info($"Failed to save the settings to '{path}'. The folder '{System.IO.Path.GetDirectoryName(path)}' exists: {System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path))}.");
        }

        logger.Exit();
    }
}
