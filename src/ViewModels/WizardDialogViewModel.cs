/*
 * Once loaded, hosts the context's wizard in this dialog's sub-dialog overlay, then closes itself
 * with true when the wizard finishes, however it ended.
 */
namespace NeatView.ViewModels
{
    using System.Threading.Tasks;
    using System.Windows.Input;

    using NeatView.Views;

    public class WizardDialogViewModel : DialogViewModel<WizardDialog>
    {
        private readonly WizardContext _context;

        public WizardDialogViewModel(WizardContext context)
        {
            _context = context;
        }

        protected override Task OnLoaded()
        {
            ShowDialog();
            return base.OnLoaded();
        }

        private async Task ShowDialog()
        {
            await Dialog.SubDialogOverlay.ShowDialog(_context.WizardDialog, true);
            await CloseDialog(true);
        }

        /// <summary>
        /// Escape maps to the plain close command.
        /// </summary>
        protected override ICommand EscCommand => CloseCommand;

        protected override bool IsFocused() => Dialog.IsKeyboardFocusWithin;
    }
}
