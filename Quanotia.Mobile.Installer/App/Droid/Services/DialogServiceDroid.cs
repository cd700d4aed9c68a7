/*
 * Shows Android alert dialogs for shared code and turns the user's choice into a Task<bool>. Init
 * must be called with an activity before either method, because both build and show dialogs on
 * that static activity. Each call creates its own TaskCompletionSource. A button handler, a
 * cancellation or an exception during building completes it, and the Try setters keep the first
 * outcome when several happen. Creating and showing the dialog runs on the UI thread, so the
 * returned task can complete well after the call returns.
 */
using Android.App;
using Android.Content;
using Quanotia.Mobile.Installer.App.Infrastructure;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Mobile.Installer.App.Droid.Services
{
    public class DialogServiceDroid : IDialogService
    {
        private static Activity currentActivity;

        public static void Init(Activity currentActivity)
        {
            DialogServiceDroid.currentActivity = currentActivity;
        }

        public Task<bool> DisplayAlert(string title, string message, string ok = null, CancellationToken cancellationToken = default)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();
            // A token that is already cancelled returns false without touching the activity.
            if (cancellationToken.IsCancellationRequested)
            {
                taskCompletionSource.TrySetResult(false);
                return taskCompletionSource.Task;
            }

            try
            {
                var dialogBuilder = new AlertDialog.Builder(currentActivity);
                dialogBuilder.SetTitle(title);
                dialogBuilder.SetMessage(message);
                // The dialog is non-cancelable, so back presses and outside taps cannot close it.
                // When ok is null no button is added, so only the token or a finishing activity
                // completes the task.
                dialogBuilder.SetCancelable(false);
                if (ok != null)
                {
                    dialogBuilder.SetPositiveButton(ok, (e, v) => taskCompletionSource.TrySetResult(true));
                }
                currentActivity.RunOnUiThread(() =>
                {
                    // Checked again because the token may have been cancelled between queuing this
                    // callback and running it.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        taskCompletionSource.TrySetResult(false);
                        return;
                    }

                    var dialog = dialogBuilder.Create();
                    if (currentActivity.IsFinishing)
                    {
                        taskCompletionSource.TrySetResult(false);
                    }
                    else
                    {
                        dialog.Show();
                    }

                    // On cancellation the dialog is dismissed on the UI thread, and the task
                    // resolves to false if the user has not already answered.
                    cancellationToken.Register(() =>
                    {
                        currentActivity.RunOnUiThread(() =>
                        {
                            taskCompletionSource.TrySetResult(false);
                            dialog.Dismiss();
                            dialog.Dispose();
                        });
                    });
                });
            }
            catch (Exception ex)
            {
                taskCompletionSource.TrySetException(ex);
            }

            return taskCompletionSource.Task;
        }

        public Task<bool> DisplayPrompt(string title, string message, string positiveAction = null, string negativeAction = null, CancellationToken cancellationToken = default)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();

            try
            {
                var dialogBuilder = new Android.App.AlertDialog.Builder(currentActivity);
                dialogBuilder.SetTitle(title);
                dialogBuilder.SetMessage(message);
                dialogBuilder.SetCancelable(false);
                // Missing labels fall back to Resources.ConfigYes and Resources.ConfigNo. The
                // positive button yields true and the negative button yields false.
                dialogBuilder.SetPositiveButton(positiveAction ?? Resources.ConfigYes, (e, v) => taskCompletionSource.TrySetResult(true));
                dialogBuilder.SetNegativeButton(negativeAction ?? Resources.ConfigNo, (e, v) => taskCompletionSource.TrySetResult(false));

                currentActivity.RunOnUiThread(() =>
                {
                    var dialog = dialogBuilder.Create();

                    // Unlike DisplayAlert, cancellation or a finishing activity cancels the task,
                    // so awaiting it throws TaskCanceledException instead of returning false.
                    if (cancellationToken.IsCancellationRequested || currentActivity.IsFinishing)
                    {
                        taskCompletionSource.TrySetCanceled();
                        return;
                    }

                    dialog.Show();

                    cancellationToken.Register(() =>
                    {
                        currentActivity.RunOnUiThread(() =>
                        {
                            taskCompletionSource.TrySetCanceled();
                            dialog.Dismiss();
                            dialog.Dispose();
                        });
                    });
                });
            }
            catch (Exception ex)
            {
                taskCompletionSource.TrySetException(ex);
            }

            return taskCompletionSource.Task;
        }
    }
}
