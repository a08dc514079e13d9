/*
 * Turns a converter into a markup extension: ProvideValue returns one lazily made T, and
 * ConvertBack throws unless a subclass overrides it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace NeatView.Converters
{
    /// <summary>
    /// A converter usable straight from XAML as {local:SomeConverter}; every use shares one T.
    /// </summary>
    public abstract class ValueConverterMarkupExtension<T> : MarkupExtension, IValueConverter where T : class, new()
    {
        /// <summary>
        /// Static per closed generic type, so each converter class, e.g. DialogViewConverter, keeps
        /// its own instance.
        /// </summary>
        private static T _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter ?? (_converter = new T());
        }

        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
