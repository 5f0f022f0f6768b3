using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using Xunit;

namespace AlneNex.One.Tests.SheetGen;

/// <summary>
/// The sheet manager's profiles kept in SG_Settings.xml of a temporary working directory.
/// </summary>
public class ProfilesTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("sheetgen-profiles").FullName;
    private readonly SettingsStorage storage = SettingsStorage.Current;

    public ProfilesTests() => SettingsStorage.Current = new SettingsStorage(Path.Combine(folder, "SG_Settings.xml"));

    public void Dispose()
    {
        ProfilesService.SGInstance.Dispose();
        SettingsStorage.Current = storage;
        Directory.Delete(folder, true);
    }

    [Fact]
    public void A_saved_profile_is_listed_and_loaded_again_from_the_settings_file()
    {
        var service = ProfilesService.SGInstance;
        var profile = ParametersManagerService.Instance.CreateUnselectedProfile(false);
        profile.ProfileName = "Walls";
        profile.SavePath = Path.Combine(folder, "Walls.xml");
        service.Profiles.Add(profile);
        service.LoadedProfile = profile;
        service.SaveSettings();
        service.Dispose();

        var reloaded = ProfilesService.SGInstance;

        Assert.NotSame(service, reloaded);
        Assert.Equal(2, reloaded.Profiles.Count);
        Assert.Equal("Walls", reloaded.LoadedProfile.ProfileName);
        Assert.IsType<SGProfile>(reloaded.LoadedProfile);
        Assert.False(reloaded.Profiles[0].IsSelected);
    }
}
