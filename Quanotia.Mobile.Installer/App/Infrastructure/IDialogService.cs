using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    public interface IDialogService
    {
        /// <summary>
        /// Show a dialog with only an ok button
        /// </summary>
        Task<bool> DisplayAlert(string title, string message, string okButonLabel = null,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Show a dialog with a positive action and a negative action
        /// </summary>
        Task<bool> DisplayPrompt(string title, string message, string positiveAction = null,
            string negativeAction = null, CancellationToken cancellationToken = default);
    }
}
