/*
 * The rest of SheetCreationTracker: where its report goes and the per-sheet average.
 */
using System;
using System.IO;

namespace Support;

internal partial class SheetCreationTracker
{
    /// <summary>
    /// The report goes to the user's temporary folder, under the given name.
    /// </summary>
    private static string GetExportFilePath(string fileName) => Path.Combine(Path.GetTempPath(), fileName);

    /// <summary>
    /// Zero sheets give an average of 0 rather than a division by zero.
    /// </summary>
    private static double GetAverage(double total, int count) => count == 0 ? 0d : total / count;
}
