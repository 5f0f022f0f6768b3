/*
 * Single-value counterpart of the multi-value base: a derived IValueConverter names itself as T
 * and can then be written inline in XAML bindings without a resource entry.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace AlneNex.One.ParaManager.UI.Converters.BaseValueConverter
    {
 
    /// <summary>
    /// The new() constraint is what ProvideValue relies on; a derived converter that drops its
    /// public parameterless constructor no longer compiles.
    /// </summary>
    public abstract class BaseValueConverter<T>  : MarkupExtension, IValueConverter 
        where T: class, new()   
        {
		/// <summary>
		/// Converts Binding to view acc our need and returns the new object
		/// </summary>
		/// <param name="values"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

		/// <summary>
		/// do Back thing on user SeCond Bind and Change something than return Old Binding
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
        public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);

		/// <summary>
		/// There is one slot per derived converter type, because each closed generic type has its
		/// own static. While it is null, each XAML use gets its own converter object.
		/// </summary>
		public static T mConverter { get; set; }

        protected BaseValueConverter()
            {
            }


		/// <summary>
		/// when call Object return itself
		/// </summary>
		/// <param name="serviceProvider"></param>
		/// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
            {
            // XAML calls this when the extension is used, and the returned object becomes the
            // binding's converter.
            return mConverter ?? new T();
            }
        }
    }
