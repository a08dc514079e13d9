namespace NeatView.Misc
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Supplied by the application through ErrorMessageDialogViewModel.ErrorMessageService.
    /// </summary>
    public interface IErrorMessageService
    {
        string GetFriendlyText(Exception exception);

        Task SendLatestLog(string source);
    }
}
