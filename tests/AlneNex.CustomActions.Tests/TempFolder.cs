using System;
using System.IO;

namespace AlneNex.CustomActions.Tests
{
    /// <summary>A temp folder per test, standing for ProgramFiles64Folder or any other root.</summary>
    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "alnenex-ca-" + Guid.NewGuid().ToString("N"));

        public TempFolder() => Directory.CreateDirectory(Path);

        public string File(params string[] parts)
        {
            var file = System.IO.Path.Combine(Path, System.IO.Path.Combine(parts));
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            System.IO.File.WriteAllText(file, "x");
            return file;
        }

        public string Dir(params string[] parts) => Directory.CreateDirectory(System.IO.Path.Combine(Path, System.IO.Path.Combine(parts))).FullName;

        public void Dispose()
        {
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
        }
    }
}
