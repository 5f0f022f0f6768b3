/*
 * Keeps the list of saved settings profiles for either the sheet generator or the view manager
 * side, with one lazily created shared instance per side. The constructor reads SG_Settings.xml
 * from the working directory, starts the list with a default profile, adds the saved profiles that
 * belong to this side, and then picks the selected one as the loaded profile. Assigning
 * LoadedProfile flags that profile as selected and re-serializes every profile to its own path.
 * Import, save-as, update and delete all work through that setter and the Profiles list.
 * SaveSettings writes back only the custom profiles' paths and names and keeps the other side's
 * list, so both sides share one settings file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Messaging;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Models;
using Microsoft.Win32;
using Support;
using Settings = AlneNex.One.SheetGen.Models.Settings;
using MessageService = AlneNex.One.Commons.UI.Windows.ShowMessage;
using Window = System.Windows.Window;

namespace AlneNex.One.SheetGen.Services;

public class ProfilesService : ViewModelBase, IDisposable
{
    /// <summary>
    /// Separate singletons for the two sides; m_isVM decides which side's profiles are read and
    /// which event is published.
    /// </summary>
    private static ProfilesService            s_sgInstance;
    private static ProfilesService            s_vmInstance;
    private        ObservableCollection<Profile>      m_profiles;
    private        string                     m_savedProfileName;
    private readonly bool                     m_isVM;
    private          string                   m_warningText;
    /// <summary>
    /// Profile that was loaded before the last LoadedProfile assignment; LoadedProfileChanged
    /// compares against it and clears it after publishing, so each change is announced once.
    /// </summary>
    private          Profile                  m_previousLoadedProfile;
    private          Profile                  m_loadedProfile;
    private          Settings                 m_settings;
    private          ObservableCollection<BatchAction> m_saveItems;


    /// <summary>
    ///   Ctor
    /// </summary>
    private ProfilesService(bool isVM = false)
    {
        m_isVM = isVM;
        // Both entries have the same Order; SaveOptionChanged tells them apart by ActionLabel.
        SaveItems = new ObservableCollection<BatchAction>
        {
            new BatchAction { ActionLabel = Resources.UpdateSelectedProfile, Order = 10 },
            new BatchAction { ActionLabel = Resources.SaveAs, Order = 10 }
        };
        m_settings = SerializationHelper.Deserialize<Settings>($"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml");
        // The default profile always sits at index 0, so Profiles.First() used later always has a
        // fallback.
        Profiles  = new ObservableCollection<Profile> { SGProfile.CreateDefaultProfile(m_isVM) };
        //  Load settings
        if (m_settings != null)
        {
            // The isVM flag picks the view-manager maps instead of the sheet-generator maps from
            // the same settings file.
            var profileMaps = isVM ? m_settings.GetVMProfileMaps() : m_settings.GetProfileMaps();

            if (profileMaps.Count > 0)
            {
                loadProfilesToGrid(profileMaps);
                // The default entry is renamed only when at least one saved profile map was
                // listed.
                Profiles[0].ProfileName = Resources.DefaultProfileName;
            }

            // A non-empty last-used path becomes the directory service's BasePath, which the
            // folder browser and save-as use as the target folder.
            if (m_settings.LastUsedProfile != "")
            {
                DirectoryServices.Instance.BasePath = m_settings.LastUsedProfile;
            }
        }
        else
        {
            WarningText = "";
        }

        // Relies on the IsSelected flag stored in each profile file; if no loaded profile is
        // flagged, the default at index 0 is used.
        var defaultProfile = Profiles.FirstOrDefault(p => p.IsSelected);

        if (defaultProfile is null)
        {
            defaultProfile = Profiles.First();
        }

        // Going through the setter marks this profile as selected and rewrites every profile file.
        LoadedProfile = defaultProfile;
    }

    /// <summary>
    /// Created on first access; Dispose sets the field back to null, so the next access builds a
    /// new instance and reads the settings file again.
    /// </summary>
    internal static ProfilesService SGInstance
    {
        get
        {
            if (s_sgInstance == null)
            {
                s_sgInstance = new ProfilesService();
            }

            return s_sgInstance;
        }
    }

    internal static ProfilesService VMInstance
    {
        get
        {
            if (s_vmInstance == null)
            {
                s_vmInstance = new ProfilesService(true);
            }

            return s_vmInstance;
        }
    }

    /// <summary>
    /// True once Dispose or DisposeVM has cleared the static field for this instance's side, even
    /// though this object still exists.
    /// </summary>
    public bool IsDisposed
    {
        get
        {
            if (m_isVM)
            {
                return s_vmInstance == null;
            }

            return s_sgInstance == null;
        }
    }

    public Settings Settings
    {
        get => m_settings;
    }

    public ObservableCollection<BatchAction> SaveItems {
        get => m_saveItems;
        set => m_saveItems = value;
    }

    public ObservableCollection<Profile> Profiles
    {
        // While the backing field is null, each get returns a fresh empty collection, so items
        // added to it are not kept.
        get => m_profiles ?? [];
        set
        {
            m_profiles = value;

            OnPropertyChanged(()=> Profiles);
        }
    }
    
    public Profile LoadedProfile
    {
        get => m_loadedProfile;
        set
        {   

            // The previous value is recorded before the swap so LoadedProfileChanged can detect
            // that a change happened.
            m_previousLoadedProfile = m_loadedProfile;
            m_loadedProfile = value;
            // This must run after m_loadedProfile is assigned, because it flags that field as
            // selected.
            updateProfileSelection();
            OnPropertyChanged(()=> LoadedProfile);
        }
    }

    public string SavedProfileName
    {
        get => m_savedProfileName;
        set
        {
            m_savedProfileName = value;
            OnPropertyChanged(()=> SavedProfileName);
        }
    }
    
    public string WarningText
    {
        get => m_warningText;
        set
        {
            m_warningText = value;
            OnPropertyChanged(()=> WarningText);
        }
    }

    
    /// <summary>
    /// Each get builds a new command object around the private handler.
    /// </summary>
    public CommandBase<Window> ImportProfileCommand
        => new CommandBase<Window>(ImportProfile);
    
    
    public CommandBase<Window> DeleteCommand
        => new CommandBase<Window>(Delete);


   

    /// <summary>
    /// Loads the saved profiles listed in the settings and adds those that belong to this module.
    /// </summary>
    /// <param name="profileMaps"></param>
    private void loadProfilesToGrid(List<ProfileMap> profileMaps)
    {
        foreach (var profileMap in profileMaps)
        {
            // Entries whose file does not deserialize are skipped without a message.
            var profile = SerializationHelper.Deserialize<Profile>(profileMap.ProfilePath);

            if (profile == null) continue;

            // A file is kept only if it carries the section for this side; a file with neither
            // section is dropped.
            if (m_isVM)
            {
                if (profile.VMProfile != null)
                {
                    Profiles.Add(profile);
                }
            }
            else
            {
                if (profile.SGProfile != null)
                {
                    Profiles.Add(profile);
                }
            }
        }
    }


    /// <summary>
    /// Import profile.
    /// </summary>
    /// <param name="G"></param>
    private void ImportProfile(Window G)
    {
        var openFileDialog = new OpenFileDialog
        {
            Filter           = "Xml Files (.xml)|*.xml",
            InitialDirectory = m_settings?.LastUsedProfile
        };

        if (openFileDialog.ShowDialog() != true)
        {
            return;
        }

        var profile = SerializationHelper.Deserialize<Profile>(openFileDialog.FileName);

        if (profile is null)
        {
            MessageService.Show(string.Format(Resources.ImportProfileFailed, m_isVM ? "ViewManager" : "SheetGen"),
                                G,
                                250d);
            return;
        }

        // Rejects a file holding the other side's section; a file with neither section is
        // accepted.
        if (m_isVM)
        {
            if (profile.SGProfile != null)
            {
                MessageService.Show(string.Format(Resources.ImportProfileFailed, "ViewManager"), G, 250d);
                return;
            }
        }
        else if (profile.VMProfile != null)
        {
            MessageService.Show(string.Format(Resources.ImportProfileFailed, "SheetGen"), G, 250d);
            return;
        }

        // SavePath points at the imported file itself, so later saves overwrite it in place; the
        // name comes from the file name, e.g. Walls.xml gives "Walls".
        profile.SavePath = openFileDialog.FileName;

        profile.ProfileName = Path.GetFileNameWithoutExtension(openFileDialog.FileName);

        // The comparison uses string equality, so it is case-sensitive.
        var existingProfile = Profiles.FirstOrDefault(p => p.ProfileName == profile.ProfileName);

        if (existingProfile is not null)
        {
            var overwriteDialog = ContainerHolder.SecondaryContainer.GetService<IYesNoDialog>(false);

            overwriteDialog.Owner     = G;
            overwriteDialog.Message = Resources.ProfileWithNameAlreadyExists;

            // Only an explicit true replaces the existing entry; false or null cancels the import.
            var isOK = overwriteDialog.ShowDialog();

            if (isOK == true)
            {
                Profiles.Remove(existingProfile);
            }
            else
            {
                return;
            }
        }

        Profiles.Add(profile);
        
        LoadedProfile = profile;

        WarningText = Path.GetFileName(openFileDialog.FileName);

        // The event is published first, and then profileNameChanged saves the current options into
        // the profile if it is custom, or opens the new-profile dialog if it is not.
        LoadedProfileChanged(G);
        
        profileNameChanged(G);
    }

    
    /// <summary>
    /// Notifies listeners when a different profile has been loaded
    /// </summary>
    /// <param name="owner"></param>
    [BindableMethod("LoadedProfileChanged")]
    public void LoadedProfileChanged(Window owner)
    {
        // Publishes only when a previous profile was recorded, it differs from the current one,
        // and the current one is not null; clearing the field afterwards makes repeated calls
        // without a new assignment do nothing.
        if (m_previousLoadedProfile != null)
        {
            if (m_previousLoadedProfile != LoadedProfile)
            {
                if (LoadedProfile != null)
                {
                    if (m_isVM)
                    {
                        EventAggregator.Instance.Publish<object>(new object(), Context.ProfileLoadedVM);
                    }
                    else
                    {
                        EventAggregator.Instance.Publish<object>(new object(), Context.ProfileLoaded);
                    }

                    m_previousLoadedProfile = null;
                }
            }
        }
    }

    /// <summary>
    /// Callback for when the save a profile BatchAction is changed inside the GUI combobox
    /// </summary>
    /// <param name="cmb"></param>
    [BindableMethod("SaveOptionChanged")]
    public void SaveOptionChanged(ComboBox cmb, Window wnd)
    {
        var selectedItem = cmb.SelectedItem as BatchAction;

        if (selectedItem is null) return;

        if (selectedItem.ActionLabel == Resources.UpdateSelectedProfile)
        {
            profileNameChanged(wnd);
        }
        else if (selectedItem.ActionLabel == Resources.SaveAs)
        {
            newProfileNameChanged(wnd);
        }

        // Resetting the index to -1 lets the user pick the same action again and raise another
        // change.
        cmb.IsDropDownOpen = false;
        cmb.SelectedIndex  = -1;
    }

    /// <summary>
    /// Call back for when key is pressed inside the combobox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    [BindableMethod("OnKeyDown")]
    public void OnKeyDown(object sender, KeyEventArgs args, Window wnd, string saveOrUpdate)
    {
        var cmb = sender as ComboBox;

        if (cmb is null) return;

        // Enter is marked handled so the combobox does not act on it, and saving happens only when
        // a non-empty name has been typed.
        if (args.Key == Key.Enter)
        {
            args.Handled = true;

            if(this.SavedProfileName is not null)
            {
                if (this.SavedProfileName != "")
                {
                    this.ApplySaveAs(wnd, saveOrUpdate);
                }
            }
        }
    }

    
    /// <summary>
    /// This handles the new profile name combobox selected tab
    /// </summary>
    /// <param name="G"></param>
    private void newProfileNameChanged(Window G)
    {
        // The dialog gets this instance as ParentViewModel and is expected to fill
        // SavedProfileName; the name is cleared first so an earlier name does not carry over.
        var newProfileDialog = ContainerHolder.SecondaryContainer.GetService<INewProfile>(false);

        newProfileDialog.Owner   = G;
        newProfileDialog.DataContext = this;

        SavedProfileName = "";
        
        var result = newProfileDialog.ShowDialog();

        if (result == true)
        {
            var profile = ParametersManagerService.Instance.CreateUnselectedProfile(m_isVM);

            // A saved profile already listed under the typed name is removed first, so the new
            // one takes its place; the default profile, which has no file, stays.
            var select = Profiles.FirstOrDefault(p => p.IsCustom && p.ProfileName == SavedProfileName);

            var removed = Profiles.Remove(select);

            profile.ProfileName = SavedProfileName;

            // Built by plain concatenation, e.g. BasePath C:\P and name A1 give C:\P/A1.xml.
            profile.SavePath = DirectoryServices.Instance.BasePath + "/" + SavedProfileName + ".xml";
        
            // An InvalidOperationException maps to the serializing message and any other failure
            // maps to the file-saving message; in both cases the profile is not added.
            if (!SerializationHelper.Serialize(profile, profile.SavePath, out var exception))
            {
                MessageService.Show(exception is InvalidOperationException
                                        ? Resources.ErrorOnSerializing
                                        : Resources.ErrorOnSavingFile,
                                    250d);
                return;
            }
            
            Profiles.Add(profile);
            
            LoadedProfile = profile;

            WarningText = "";
        }
    }

    /// <summary>
    /// Button command for the browse button inside the GUI
    /// </summary>
    [BindableMethod("BrowseDirectory")]
    public void BrowseDirectory()
    {
        // The Windows Forms dialog is disposed when the method ends; a cancel or an empty
        // selection leaves BasePath unchanged.
        using var directoryDialog = new System.Windows.Forms.FolderBrowserDialog
        {
            SelectedPath = DirectoryServices.Instance.BasePath
        };

        if (directoryDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            if (!string.IsNullOrEmpty(directoryDialog.SelectedPath))
            {
                DirectoryServices.Instance.BasePath = directoryDialog.SelectedPath;
            }
        }
    }

    /// <summary>
    /// Button command for the save as button inside the GUI
    /// </summary>
    [BindableMethod("ApplySaveAs")]
    public void ApplySaveAs(Window wnd, string saveOrUpdate)
    {
        // Setting DialogResult to true makes the dialog's ShowDialog return true, which
        // newProfileNameChanged checks; SaveMode records which action was requested.
        wnd.DialogResult = true;
        
        SaveMode = saveOrUpdate;
        wnd.Close();
    }

    public string SaveMode { get; private set; }

    private void profileNameChanged(Window G)
    {
        // A missing or non-custom profile is not updated in place, so the save-as dialog runs
        // instead.
        if (LoadedProfile is null || !LoadedProfile.IsCustom)
        {
            newProfileNameChanged(G);
            return;
        }

        // Only three sheet options (IncludeNestedFamilies, GroupByFolder, AddImages) are copied
        // from the fresh profile, and on the view-manager side only the view manager parameters are copied.
        var saveProfile = ParametersManagerService.Instance.CreateUnselectedProfile(m_isVM);

        SGProfile? savedSGProfile;

        if (!m_isVM)
        {
            savedSGProfile = saveProfile.SGProfile;
            
            var selectedSGProfile = LoadedProfile.SGProfile;

            selectedSGProfile.IncludeNestedFamilies = savedSGProfile.IncludeNestedFamilies;
            selectedSGProfile.GroupByFolder         = savedSGProfile.GroupByFolder;
            selectedSGProfile.AddImages             = savedSGProfile.AddImages;
        }
        else
        {
            LoadedProfile.VMProfile.ViewManagerParameters = saveProfile.VMProfile.ViewManagerParameters;
        }

        if (File.Exists(LoadedProfile.SavePath))
        {
            File.Delete(LoadedProfile.SavePath);
        }

        // On failure the warning text is left unchanged.
        if (!SerializationHelper.Serialize(LoadedProfile, LoadedProfile.SavePath, out var exception))
        {
            MessageService.Show(Resources.ErrorOnSavingFile);
            return;
        }
        
        WarningText = "";
    }

    /// <summary>
    /// Delete command for the gui button
    /// </summary>
    /// <param name="G"></param>
    private void Delete(Window G)
    {
        // Only custom profiles can be deleted, and only after a yes; the entry is removed from the
        // list while its XML file stays on disk.
        if (LoadedProfile != null)
        {
            if (LoadedProfile.IsCustom)
            {
                var dialog = ContainerHolder.SecondaryContainer.GetService<IYesNoDialog>(false);

                dialog.Message = string.Format(Resources.ConfirmationDeleteMessage, LoadedProfile.ProfileName);
                dialog.WindowStartupLocation        = WindowStartupLocation.CenterScreen;

                var isOk = dialog.ShowDialog();

                if (isOk == true)
                {
                    Profiles.Remove(LoadedProfile);
                    WarningText = "";

                    // Falls back to the default profile at index 0, and the setter rewrites all
                    // profile files.
                    LoadedProfile = Profiles.First();

                    // The event is chosen from the owning window's name rather than from m_isVM.
                    if (G.Name == "wndViewManager")
                    {
                        EventAggregator.Instance.Publish<object>(new object(), Context.ProfileLoadedVM);
                    }
                    else
                    {
                        EventAggregator.Instance.Publish<object>(new object(), Context.ProfileLoaded);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Update and save main settings
    /// </summary>
    public void SaveSettings(string lastUsedPath = "")
    {
        // Only custom profiles are recorded, and the other side's list is copied from the previous
        // settings. LastUsedPath takes the argument if it is non-empty, otherwise the previous
        // value, otherwise BasePath.
        var stored = SerializationHelper.Deserialize<Settings>($"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml") ?? m_settings;
        if (m_isVM)
        {
            m_settings = new Settings
            {
                VMProfiles = Profiles.Where(p => p.IsCustom).Select(p => new ProfileMap
                {
                    ProfilePath = p.SavePath,
                    ProfileName = p.ProfileName
                }).ToList(),
                Profiles = stored?.Profiles,
                LastUsedPath = lastUsedPath != ""
                                   ? lastUsedPath
                                   : m_settings?.LastUsedPath ?? DirectoryServices.Instance.BasePath
            };
        }
        else
        {
            m_settings = new Settings
            {
                Profiles = Profiles.Where(p => p.IsCustom).Select(p => new ProfileMap
                {
                    ProfilePath = p.SavePath,
                    ProfileName = p.ProfileName
                }).ToList(),
                VMProfiles = stored?.VMProfiles,
                LastUsedPath = lastUsedPath != ""
                                   ? lastUsedPath
                                   : m_settings?.LastUsedPath ?? DirectoryServices.Instance.BasePath
            };
        }
        
        // The old file is deleted before writing, and the serialization result is ignored.
        if (File.Exists($"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml"))
        {
            File.Delete($"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml");
        }


        SerializationHelper.Serialize(m_settings, $"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml",
                                      out var ex);
    }

    /// <summary>
    /// Rewrites the settings exactly as they are held, and does nothing when none were loaded.
    /// </summary>
    public void SaveCurrentSettings()
    {
        if (m_settings is not null)
        {
            if (File.Exists($"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml"))
            {
                File.Delete($"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml");
            }


            SerializationHelper.Serialize(m_settings, $"{DirectoryServices.Instance.WorkingDirectory}/SG_Settings.xml",
                                          out var ex);
        }
    }

    /// <summary>
    /// Marks the loaded profile as the selected one and saves every profile
    /// </summary>
    private void updateProfileSelection()
    {
        // All flags are cleared and then the loaded profile is flagged, so exactly one profile is
        // selected when the loaded profile is in the list; every profile is then written to its
        // SavePath and the results are ignored.
        var allProfiles = Profiles.ToList();
        
        allProfiles.ForEach(p => p.IsSelected = false);
        
        m_loadedProfile.IsSelected = true;

        Profiles.ToList().ForEach(p => SerializationHelper.Serialize(p, p.SavePath, out _));
    }

    /// <summary>
    /// Clears only the sheet-generator singleton; DisposeVM clears the view-manager one, and the
    /// instance itself is left untouched.
    /// </summary>
    public void Dispose()
    {
        s_sgInstance = null;
    }

    public void DisposeVM()
    {
        s_vmInstance = null;
    }
}
