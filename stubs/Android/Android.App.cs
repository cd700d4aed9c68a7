// Stands in for Mono.Android's Android.App: activities and their attribute, alert and time-picker
// dialogs. The activity plays the system for the app: it runs UI work inline, keeps the dialogs on
// screen and the permissions granted, and answers permission prompts as PermissionPromptAnswer says.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public ConfigChanges ConfigurationChanges { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public bool MainLauncher { get; set; }

        public bool Exported { get; set; }

        public bool NoHistory { get; set; }

        public string Name { get; set; }

        public string Theme { get; set; }
    }

    /// <summary>
    /// This stub defines no members, unlike Android's Activity Result, which has Ok, Canceled and
    /// FirstUser.
    /// </summary>
    public enum Result
    {
    }

    public class Activity : Context
    {
        private readonly ISet<string> refusedPermissions = new HashSet<string>();

        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        /// <summary>
        /// The dialogs on screen, oldest first.
        /// </summary>
        public IList<AlertDialog> Dialogs { get; } = new List<AlertDialog>();

        public ISet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>
        /// The user's answer to a permission prompt, per permission.
        /// </summary>
        public Func<string, bool> PermissionPromptAnswer { get; set; }

        /// <summary>
        /// Finishing here only sets IsFinishing, and unlike Android no OnStop or other lifecycle
        /// callback follows it.
        /// </summary>
        internal void Finish()
        {
            IsFinishing = true;
        }

        /// <summary>
        /// The action runs at once on the calling thread, whereas Android posts it to the UI thread
        /// when it is called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            action();
        }

        public Permission CheckSelfPermission(string permission) =>
            GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;

        public bool ShouldShowRequestPermissionRationale(string permission) =>
            refusedPermissions.Contains(permission);

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // Answers come synchronously from PermissionPromptAnswer, and
            // OnRequestPermissionsResult runs before this method returns, whereas Android shows a
            // prompt and delivers the result later.
            var results = permissions.Select(x => PermissionPromptAnswer(x) ? Permission.Granted : Permission.Denied).ToArray();
            for (var i = 0; i < permissions.Length; i++)
            {
                (results[i] == Permission.Granted ? GrantedPermissions : refusedPermissions).Add(permissions[i]);
            }

            OnRequestPermissionsResult(requestCode, permissions, results);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
    }

    public class AlertDialog : Java.Lang.Object
    {
        private readonly Context context;

        protected AlertDialog(Context context, string title,
            IDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons)
        {
            this.context = context;
            Buttons = buttons;
            Title = title;
        }

        protected IDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; }

        public string Title { get; }

        public void Show()
        {
            ((Activity)context).Dialogs.Add(this);
        }

        public void Dismiss()
        {
            ((Activity)context).Dialogs.Remove(this);
        }

        /// <summary>
        /// A click on the button runs its handler and dismisses the dialog.
        /// </summary>
        public Button GetButton(int whichButton)
        {
            if (!Buttons.TryGetValue(whichButton, out var button))
            {
                return null;
            }

            // Each call builds a new Button, unlike Android, which hands back the dialog's own
            // button every time.
            var view = new Button(context) { Text = button.Text };
            view.Click += (sender, e) =>
            {
                button.Handler(this, new DialogClickEventArgs());
                Dismiss();
            };
            return view;
        }

        public class Builder
        {
            private readonly Context context;
            private readonly IDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons =
                new Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)>();
            private string title;

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            /// <summary>
            /// The stand-in shows a dialog's title and buttons only.
            /// </summary>
            public Builder SetMessage(string message) => this;

            /// <summary>
            /// The stand-in has no back key or outside touch that could cancel a dialog.
            /// </summary>
            public Builder SetCancelable(bool cancelable) => this;

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[(int)DialogButtonType.Positive] = (text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[(int)DialogButtonType.Negative] = (text, handler);
                return this;
            }

            public AlertDialog Create() => new AlertDialog(context, title, buttons);
        }
    }

    /// <summary>
    /// Its positive button hands the time it shows to the listener.
    /// </summary>
    public class TimePickerDialog : AlertDialog
    {
        private int hourOfDay;
        private int minute;

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
            : base(context, null, new Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)>())
        {
            Buttons[(int)DialogButtonType.Positive] =
                ("OK", (sender, e) => listener.OnTimeSet(new TimePicker(context), this.hourOfDay, this.minute));
            UpdateTime(hourOfDay, minute);
        }

        public void UpdateTime(int hourOfDay, int minute)
        {
            this.hourOfDay = hourOfDay;
            this.minute = minute;
        }

        public interface IOnTimeSetListener
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}
