/*
 * Modal rename dialog tagged with the FeatureSource it was opened for.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IRenameWindow
{
    bool? ShowDialog();
    object DataContext { get; set; }

    FeatureSource FeatureSource { get; set; }
    Window Owner { get; set; }
}
