using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services.GoogleDrive;
using DriveServer;
using Xunit;

namespace AlneNex.One.Tests.Commons007;

// DriveFiles (the dialog's row model) holds a WPF Visibility, so these tests drive the manager's
// calls beneath it, which the dialog's GetSharedFiles/UploadFile/DownloadGoogleFileAsPath map onto.
public sealed class GoogleDriveTests : IDisposable
{
    private readonly DriveStandInServer _server = new DriveStandInServer().Start();
    private readonly PluginInfo _info = new PluginInfo { Name = "Commons007Drive" };
    private readonly string _dir = Directory.CreateTempSubdirectory("c7drive").FullName;

    public GoogleDriveTests()
    {
        GoogleDriveManager.ServiceBaseUri = _server.DriveBaseUri;
    }

    public void Dispose()
    {
        GoogleDriveManager.ServiceBaseUri = null;
        _server.Dispose();
        Directory.Delete(_dir, true);
    }

    private string LocalFile(string name, string text)
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void UploadedFile_IsListedInItsFolder_AndDownloadsBack()
    {
        var folderId = _server.AddFolder("Project").Id;
        var folder = GoogleDriveManager.ListSharedFiles(_info, false).Single();
        Assert.Equal(GoogleDriveManager.FolderMimeType, folder.MimeType);

        var uploaded = GoogleDriveManager.Upload(_info, LocalFile("Report.xlsx", "sheet data"), folder.Id, true,
            GoogleDriveManager.WorkbookMimeType);

        var listed = GoogleDriveManager.ListSharedFiles(_info, false).Single(f => f.Id != folderId);
        Assert.Equal(uploaded.Id, listed.Id);
        Assert.Equal("Report.xlsx", listed.Name);
        Assert.Equal(new[] { folderId }, listed.Parents);
        Assert.Equal("sheet data", File.ReadAllText(GoogleDriveManager.Download(_info, listed.Id, listed.Name, listed.MimeType)));
    }

    [Fact]
    public void UploadOverAFile_ReplacesItsContentUnderTheSameId()
    {
        var folderId = _server.AddFolder("Project").Id;
        var first = GoogleDriveManager.Upload(_info, LocalFile("A.xlsx", "v1"), folderId, true, GoogleDriveManager.WorkbookMimeType);

        var second = GoogleDriveManager.Upload(_info, LocalFile("B.xlsx", "v2"), first.Id, false, GoogleDriveManager.WorkbookMimeType);

        Assert.Equal(first.Id, second.Id);
        Assert.Single(_server.Files, f => f.MimeType != GoogleDriveManager.FolderMimeType);
        Assert.Equal("v2", File.ReadAllText(GoogleDriveManager.Download(_info, second.Id, "A.xlsx", second.MimeType)));
    }

    [Fact]
    public void MacroEnabledWorkbooks_AreLeftOutWhenAsked()
    {
        var folderId = _server.AddFolder("Project").Id;
        GoogleDriveManager.Upload(_info, LocalFile("M.xlsm", "m"), folderId, true, GoogleDriveManager.MacroEnabledMimeType);
        GoogleDriveManager.Upload(_info, LocalFile("P.xlsx", "p"), folderId, true, GoogleDriveManager.WorkbookMimeType);

        var files = GoogleDriveManager.ListSharedFiles(_info, true).Where(f => f.Id != folderId).Select(f => f.Name);

        Assert.Equal(new[] { "P.xlsx" }, files);
    }
}
