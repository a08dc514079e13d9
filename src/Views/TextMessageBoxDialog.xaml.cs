/*
 * Creates the text message dialog view, setting the view model as DataContext before the XAML is
 * loaded.
 */
using NeatView.ViewModels;

namespace NeatView.Views
{
    /// <summary>
    /// Interaction logic for TextMessageBoxDialog.xaml
    /// </summary>
    public partial class TextMessageBoxDialog
    {
        public TextMessageBoxDialog(TextMessageDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

    }
}
