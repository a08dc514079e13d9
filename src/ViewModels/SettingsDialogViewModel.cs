/*
 * Generic dialog view model for a settings view of control type T, adding an IsVisible flag that
 * notifies only on change.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using NeatView.Controls;

namespace NeatView.ViewModels
{
    public class SettingsDialogViewModel<T> : DialogViewModel<T> where T : UserControl
    {
        private bool _isVisible;

        public bool IsVisible {
            get
            {
                return _isVisible;
            }

            set
            {
                if (value == _isVisible)
                {
                    return;
                }

                _isVisible = value;
                RaisePropertyChanged();
            }
        }

    }
}
