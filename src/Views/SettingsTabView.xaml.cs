/*
 * Settings tab view that keeps its view model both as DataContext and as the ViewModel property,
 * set before InitializeComponent so bindings resolve against it.
 */
using NeatView.ViewModels;
using System.Windows.Controls;

namespace NeatView.Views
{
    /// <summary>
    /// Interaction logic for SettingsTabView.xaml
    /// </summary>
    public partial class SettingsTabView
    {

        public SettingsPageViewModel ViewModel { get; private set; }

        public SettingsTabView(SettingsPageViewModel viewModel)
        {
            DataContext = ViewModel = viewModel;
            InitializeComponent();
        }

    }
}
