/*
 * Abstract base that lets a multi-value converter be written inline in XAML as a markup extension
 * while still acting as an IMultiValueConverter. Derived classes supply only Convert and
 * ConvertBack.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace AlneNex.One.ParaManager.UI.Converters.BaseValueConverter
{
    /// <summary>
    /// T is the derived converter itself. The class and new() constraints let ProvideValue build
    /// one with new T(), so every derived converter needs a public parameterless constructor.
    /// </summary>
    public abstract class BaseMultiValueConverter<T> : MarkupExtension, IMultiValueConverter
		where T : class, new()
		{

		/// <summary>
		/// Converts Binding to view acc our need and returns the new object
		/// </summary>
		/// <param name="values"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

		/// <summary>
		/// do Back thing same as class only its multiple value return  Array
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
        public abstract object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);

		public static T mConverter { get; set; }

        protected BaseMultiValueConverter()
            {
            }



		/// <summary>
		/// when call Object return itself
		/// </summary>
		/// <param name="serviceProvider"></param>
		/// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
            {
            // While the static mConverter is null, each XAML use gets a fresh instance. The static
            // belongs to each closed generic type, so setting it for one converter does not affect
            // any other.
            return mConverter ?? new T(); 
            }
        }
    }
