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
        /// Gives a dialog view model's loaded view again, so its later Loaded goes to OnReLoaded;
        /// one without a view gets a new one through SubDialogOverlay.CreateView. Anything else
        /// (no selected tab) gives null.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DialogViewModel dialog ? dialog.Control ?? SubDialogOverlay.CreateView(dialog) : null;
        }
    }
}
