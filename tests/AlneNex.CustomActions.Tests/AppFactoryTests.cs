using System;
using System.IO;
using AlneNex.CustomActions.Factory;
using Microsoft.Deployment.WindowsInstaller;
using Xunit;

namespace AlneNex.CustomActions.Tests
{
    public class AppFactoryTests : IDisposable
    {
        private const string RevitAddins = @"Autodesk\Revit\Addins";
        private readonly TempFolder programFiles64 = new TempFolder();
        private readonly Session session = new Session();

        public AppFactoryTests()
        {
            // Properties as the installer package sets them; folder properties end with a separator.
            session["ProductName"] = "AlneNex One";
            session["CAProductName"] = "AlneNex One Manager";
            session["AddInFolderName"] = "AlneNex";
            session["AddInFileName"] = "AlneNex.addin";
            session["AddinFolder"] = Path.Combine(programFiles64.Path, "AlneNex Trial") + Path.DirectorySeparatorChar;
            session["AppVersions"] = "2026,2027,2028";
            session["ProgramFiles64Folder"] = programFiles64.Path + Path.DirectorySeparatorChar;
        }

        public void Dispose() => programFiles64.Dispose();

        private static string Special(Environment.SpecialFolder folder) => Environment.GetFolderPath(folder);

        [Fact]
        public void RevitDestinationIsRootedByVersion()
        {
            var factory = new RevitFactory();

            Assert.Equal(session["AddinFolder"], factory.GetTrialLocationPath(session));
            Assert.Equal(Path.Combine(Special(Environment.SpecialFolder.CommonApplicationData), RevitAddins, "2026", "AlneNex"),
                factory.GetTrialDestinationFolder(session, "2026"));
            Assert.Equal(Path.Combine(programFiles64.Path, RevitAddins, "2027", "AlneNex"),
                factory.GetTrialDestinationFolder(session, "2027"));
            // A version that is no number goes to the ProgramFiles64Folder root as well.
            Assert.Equal(Path.Combine(programFiles64.Path, RevitAddins, "2026a", "AlneNex"),
                factory.GetTrialDestinationFolder(session, "2026a"));
        }

        [Fact]
        public void OtherHostsTakeTheirOwnSourceAndDestination()
        {
            var programFiles = Special(Environment.SpecialFolder.ProgramFiles);

            var inventor = new InventorFactory();
            Assert.Equal(session["AddinFolder"], inventor.GetTrialLocationPath(session));
            Assert.Equal(Path.Combine(Special(Environment.SpecialFolder.CommonApplicationData), "Autodesk", "Inventor 2028", "Addins", "AlneNex"),
                inventor.GetTrialDestinationFolder(session, "2028"));

            var autocad = new AutocadFactory();
            var bundle = autocad.GetTrialLocationPath(session);
            Assert.Equal(Path.Combine(Special(Environment.SpecialFolder.ProgramFilesX86), "Autodesk\\ApplicationPlugins", "AlneNex.bundle"), bundle);
            Assert.Equal(Path.Combine(bundle, "Contents", "2025"), autocad.GetTrialDestinationFolder(session, "2025"));

            var archicad = new ArchicadFactory();
            Assert.Equal(Path.Combine(programFiles, "GRAPHISOFT"), archicad.GetTrialLocationPath(session));
            Assert.Equal(Path.Combine(programFiles, "GRAPHISOFT\\Archicad 27\\Add-Ons\\AlneNex"), archicad.GetTrialDestinationFolder(session, "27"));

            var appManager = new AppManagerFactory();
            Assert.Equal(Path.Combine(programFiles, "AlneNex One Manager"), appManager.GetTrialLocationPath(session));
            Assert.Equal(programFiles, appManager.GetTrialDestinationFolder(session, "2027"));
        }

        [Fact]
        public void RevitCleanUpRemovesTheAddinOfEveryVersionAndLeavesTheRest()
        {
            var tree = programFiles64.File(RevitAddins, "2027", "AlneNex", "bin", "AlneNex.One.dll");
            var manifest = programFiles64.File(RevitAddins, "2027", "AlneNex.addin");
            programFiles64.File(RevitAddins, "2028", "AlneNex", "AlneNex.One.dll");
            var otherFolder = programFiles64.File(RevitAddins, "2027", "Other", "Other.dll");
            var otherManifest = programFiles64.File(RevitAddins, "2027", "Other.addin");
            var unlisted = programFiles64.File(RevitAddins, "2029", "AlneNex", "AlneNex.One.dll");

            new RevitFactory().CleanInstallation(session);

            Assert.False(Directory.Exists(Path.Combine(programFiles64.Path, RevitAddins, "2027", "AlneNex")));
            Assert.False(File.Exists(manifest));
            Assert.False(Directory.Exists(Path.Combine(programFiles64.Path, RevitAddins, "2028", "AlneNex")));
            Assert.True(File.Exists(otherFolder));
            Assert.True(File.Exists(otherManifest));
            Assert.True(File.Exists(unlisted));
        }

        [Fact]
        public void ArchicadCleanUpRemovesOnlyThePluginFolder()
        {
            var addOns = @"GRAPHISOFT\Archicad 27\Add-Ons";
            session["AppVersions"] = "26,27";
            programFiles64.File(addOns, "AlneNex", "AlneNex.apx");
            var other = programFiles64.File(addOns, "Other", "Other.apx");

            new ArchicadFactory().CleanInstallation(session);

            Assert.False(Directory.Exists(Path.Combine(programFiles64.Path, addOns, "AlneNex")));
            Assert.True(File.Exists(other));
        }

        [Fact]
        public void MissingAppVersionsCleansTheAddinsRoot()
        {
            // An unset property reads as empty: one empty version, which is no number, so the
            // ProgramFiles64Folder root is used and the version folder drops out of the path.
            session["AppVersions"] = null;
            var atRoot = programFiles64.File(RevitAddins, "AlneNex", "AlneNex.One.dll");
            var manifestAtRoot = programFiles64.File(RevitAddins, "AlneNex.addin");
            var versioned = programFiles64.File(RevitAddins, "2027", "AlneNex", "AlneNex.One.dll");

            new RevitFactory().CleanInstallation(session);

            Assert.False(File.Exists(atRoot));
            Assert.False(File.Exists(manifestAtRoot));
            Assert.True(File.Exists(versioned));
        }
    }
}
