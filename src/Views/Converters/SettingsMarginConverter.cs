using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace NeatView.Views.Converters
{
    internal class SettingsMarginConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Takes a settings item and the page's Margins map and gives a left margin from the entry
        /// for the item's type name; zero until both are known or when the type has no entry.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[1] is IDictionary<string, int> margins && values[0] != null
                && margins.TryGetValue(values[0].GetType().FullName, out int left))
            {
                return new Thickness(left, 0, 0, 0);
            }

            return new Thickness(0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
