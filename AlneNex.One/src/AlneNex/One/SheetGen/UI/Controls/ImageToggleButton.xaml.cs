/*
 * Keeps an inner toggle button and its image in step with a two-way bindable IsChecked property.
 * The change callback copies the new value to the toggle and shows the lock bitmap for true and
 * the unlock bitmap for false. Each instance loads both bitmaps once in its constructor, so the
 * callback only swaps sources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace AlneNex.One.SheetGen.UI.Controls;

public partial class ImageToggleButton
{
    public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
        nameof(IsChecked), typeof(bool), typeof(ImageToggleButton),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            OnIsCheckedChanged));

    public bool IsChecked
    {
        get => (bool)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }

    private static void OnIsCheckedChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
    {
        var imageToggleButton = (ImageToggleButton)dependencyObject;
        // Returns early if the named toggle does not exist yet, as before InitializeComponent has
        // run.
        if (imageToggleButton.ToggleControl is null) return;

        var isChecked = (bool)args.NewValue;
        imageToggleButton.ToggleControl.IsChecked = isChecked;
        imageToggleButton.StateImage.Source = isChecked ? imageToggleButton.LockBitmapImage : imageToggleButton.UnlockBitmapImage;
    }

    private readonly BitmapImage LockBitmapImage;

    private readonly BitmapImage UnlockBitmapImage;

    public ImageToggleButton()
    {
        InitializeComponent();

        LockBitmapImage = new BitmapImage();
        LockBitmapImage.BeginInit();
        LockBitmapImage.UriSource = new Uri("pack://application:,,,/alnenex.one;component/SheetGen/Resources/Images/lock.png");
        LockBitmapImage.EndInit();

        UnlockBitmapImage = new BitmapImage();
        UnlockBitmapImage.BeginInit();
        UnlockBitmapImage.UriSource = new Uri("pack://application:,,,/alnenex.one;component/SheetGen/Resources/Images/unlock.png");
        UnlockBitmapImage.EndInit();

        // Matches the false default of IsChecked, because the change callback is not raised for a
        // default value.
        StateImage.Source = UnlockBitmapImage;
    }
}
