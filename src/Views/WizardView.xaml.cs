/*
 * Creates the wizard view, setting the view model as DataContext before the XAML loads.
 */
using System.Windows.Controls;
using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class WizardView
    {

        public WizardView(WizardViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
