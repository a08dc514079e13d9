using System;
using System.Globalization;
using NeatView.Controls;
using NeatView.Converters;
using NeatView.ViewModels;

namespace NeatView.Views.Converters
{
    internal class DialogViewConverter : ValueConverterMarkupExtension<DialogViewConverter>
    {
        /// <summary>
        /// Makes a new view for a dialog view model through SubDialogOverlay.CreateView; anything
        /// else (no selected tab) gives null.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DialogViewModel dialog ? SubDialogOverlay.CreateView(dialog) : null;
        }
    }
}
