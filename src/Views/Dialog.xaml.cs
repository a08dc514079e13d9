using System.Windows;
using NeatView.ViewModels;

namespace NeatView.Views
{
    /// <summary>
    /// A modal window showing one dialog view model; it closes when the view model closes.
    /// </summary>
    public partial class Dialog
    {
        public Dialog(DialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();

            var main = Application.Current.MainWindow;
            if (main != null && main != this && main.IsVisible)
            {
                Owner = main;
            }

            Overlay.ShowStaticDialog(vm, true);
            vm.Closed += (sender, args) => Close();
        }
    }
}
