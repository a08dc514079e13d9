/*
 * Groups child dialog view models under one title with an expansion flag for the view. The
 * parameterless constructor gives an empty collection and a null Title; the other keeps the
 * caller's collection, so later changes to it appear here.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace NeatView.ViewModels
{
    public class ParentSettingsDialogViewModel : DialogViewModel<Views.ParentSettingsPageDialog>
    {
        private bool _isExpanded;

        public ParentSettingsDialogViewModel()
        {
            Items = new ObservableCollection<DialogViewModel>();
        }

        public ParentSettingsDialogViewModel(string title, ObservableCollection<DialogViewModel> items)
        {
            Title = title;
            Items = items;
        }

        /// <summary>
        /// Notifies only when the value actually changes.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                if (value == _isExpanded)
                {
                    return;
                }

                _isExpanded = value;
                RaisePropertyChanged();
            }
        }

        public override string Title { get; }
        public ObservableCollection<DialogViewModel> Items { get; }

    }
}
