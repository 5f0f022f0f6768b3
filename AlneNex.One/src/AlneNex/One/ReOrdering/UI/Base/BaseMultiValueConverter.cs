/*
 * Base class for WPF multi-value converters that can be used directly as XAML markup extensions.
 * ProvideValue returns the static mConverter when it is assigned, and otherwise builds a new T
 * every time. Subclasses implement Convert and ConvertBack over the bound value array.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace AlneNex.One.ReOrdering.UI.Base;

public abstract class BaseMultiValueConverter<T> : MarkupExtension, IMultiValueConverter
    where T : class, new()
{
    #region attributes & properties

    /// <summary>
    /// Static per closed generic type, so each derived converter type keeps its own shared instance
    /// slot.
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

    public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

    public abstract object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);

    #endregion

    #endregion
}
