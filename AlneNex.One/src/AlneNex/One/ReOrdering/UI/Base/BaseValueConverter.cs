/*
 * Base class for WPF value converters that can be used directly as XAML markup extensions.
 * ProvideValue returns the static mConverter if one is set, and otherwise a new T on each use.
 * Subclasses implement Convert and ConvertBack.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace AlneNex.One.ReOrdering.UI.Base;

public abstract class BaseValueConverter<T> : MarkupExtension, IValueConverter
    where T : class, new()
{
    #region attributes & properties

    /// <summary>
    /// Static per closed generic type, so each T has its own slot; nothing shown here assigns it.
    /// </summary>
    public static T mConverter { get; set; }

    #endregion

    #region methods

    #region public

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return mConverter ?? new T();
    }

    #endregion

    #region abstract

    public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);

    #endregion

    #endregion
}
