/*
 * Where the add-in's log is written: the folder of the shared logger's current file.
 */
using System.IO;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Utils
{
    public static class LogPathGetter
    {
        public static string LogFolder => Path.GetDirectoryName(GeneralFunction.GetService<ICustomLogger>()?.FileName ?? string.Empty) ?? string.Empty;
    }
}
