/*
 * Declares the typed dialog bases: each generic class exposes Control cast to T as Dialog and
 * reports typeof(T) as DialogControl. Accordion pages add expansion, tooltip and validity state,
 * and wizard pages add an abstract next page and button list.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using NeatView.Controls;
using NeatView.Misc;

namespace NeatView.ViewModels
{
    public abstract class WizardPageDialogViewModel<T> : WizardPageDialogViewModel where T : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Null until the control has loaded; the cast throws if Control is of another type.
        /// </summary>
        protected T Dialog => (T)Control;

        public override System.Type DialogControl => typeof(T);
    }

    /// <summary>
    /// Most dialog view models derive from this; DialogControl tells the host which view type to
    /// create.
    /// </summary>
    public abstract class DialogViewModel<T> : DialogViewModel where T : System.Windows.Controls.UserControl
    {
        protected T Dialog => (T)Control;

        public override System.Type DialogControl => typeof(T);
    }

    public abstract class AccordionPageDialogViewModel<T> : AccordionPageDialogViewModel where T : System.Windows.Controls.UserControl
    {
        protected T Dialog => (T)Control;

        public override System.Type DialogControl => typeof(T);
    }

    public abstract class AccordionPageDialogViewModel : DialogViewModel
    {
        private bool _isExpanded;
        private string _tooltip;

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

        public string Tooltip
        {
            get
            {
                return _tooltip;
            }

            set
            {
                if (value == _tooltip)
                {
                    return;
                }

                _tooltip = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Always true here; subclasses override it to report their own validation.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// A wizard page supplies the page that follows it and the buttons shown while it is active.
    /// </summary>
    public abstract class WizardPageDialogViewModel : DialogViewModel, IWizardPage
    {
        public abstract IWizardPage NextPage { get; set; }
        public abstract List<MenuItem> Buttons { get; }
    }
}
