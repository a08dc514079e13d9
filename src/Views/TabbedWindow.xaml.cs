// PLACEHOLDER
using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class TabbedWindow
    {
        public TabbedWindow(TabbedWindowViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
