using System.Collections.Generic;
using System.IO;
using AlneNex.CustomActions.Helpers;
using Microsoft.Deployment.WindowsInstaller;
using Xunit;

namespace AlneNex.CustomActions.Tests
{
    public class InstallerSettings
    {
        public string ProductName { get; set; }
        public bool AcceptEula { get; set; }
        public List<string> AppVersions { get; set; } = new List<string>();
    }

    public class HelperTests
    {
        [Fact]
        public void XmlSettingsRoundTripAndOverwrite()
        {
            using var temp = new TempFolder();
            var file = Path.Combine(temp.Path, "settings.xml");
            XmlHelper.SerializeToXml(new InstallerSettings { ProductName = "AlneNex One with a long name", AppVersions = { "2024", "2025", "2026", "2027" } }, file);

            XmlHelper.SerializeToXml(new InstallerSettings { ProductName = "AlneNex", AcceptEula = true, AppVersions = { "2027" } }, file);
            var read = XmlHelper.DeserializeFromXml<InstallerSettings>(file);

            Assert.Equal("AlneNex", read.ProductName);
            Assert.True(read.AcceptEula);
            Assert.Equal(new[] { "2027" }, read.AppVersions);
        }

        [Fact]
        public void RobustFolderRemoverRemovesTheTreeOnly()
        {
            using var temp = new TempFolder();
            var session = new Session();
            temp.File("AlneNex", "a", "b", "c", "deep.dll");
            temp.File("AlneNex", "top.dll");
            var sibling = temp.File("Other", "other.dll");

            FolderUtil.RobustFolderRemover(session, Path.Combine(temp.Path, "AlneNex"));

            Assert.False(Directory.Exists(Path.Combine(temp.Path, "AlneNex")));
            Assert.True(File.Exists(sibling));
            Assert.Empty(session.LogLines);
        }

        [Fact]
        public void DeleteEmptyDirectoriesPrunesOnlyEmptyFoldersAndKeepsTheRoot()
        {
            using var temp = new TempFolder();
            var session = new Session();
            temp.Dir("empty", "emptier");
            var kept = temp.File("full", "nested", "settings.xml");
            temp.Dir("full", "empty");

            Assert.False(FolderUtil.DeleteEmptyDirectories(temp.Path, session));
            Assert.False(Directory.Exists(Path.Combine(temp.Path, "empty")));
            Assert.False(Directory.Exists(Path.Combine(temp.Path, "full", "empty")));
            Assert.True(File.Exists(kept));

            File.Delete(kept);
            Assert.True(FolderUtil.DeleteEmptyDirectories(temp.Path, session));
            Assert.True(Directory.Exists(temp.Path));
            Assert.Empty(Directory.GetFileSystemEntries(temp.Path));
        }
    }
}
