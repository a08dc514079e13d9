/*
 * Turns a double into a Thickness that uses it as the top value with 1 on the other sides; any
 * value that is not a double yields zero thickness. For example, 20.0 becomes (1, 20, 1, 1) and
 * null becomes (0, 0, 0, 0).
 */
using System;
using System.Globalization;
using System.Reflection;
using NeatView.Converters;

namespace NeatView.Views.Converters
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true)]
    internal class ContentMarginConverter : ValueConverterMarkupExtension<ContentMarginConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double? number = value as double?;
            if (number == null)
            {
                return new System.Windows.Thickness(0);
            }

            return new System.Windows.Thickness(1, number.Value, 1, 1);
        }
    }
}
