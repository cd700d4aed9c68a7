// Stands in for Mono.Android's Android.Views: views with their click and focus events, menu items
// and motion events. A click is made by calling PerformClick, as the system does for the user;
// nothing on the stand-in takes focus or dispatches touches.
using System;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Drawable Background { get; set; }

        public int Right { get; }

        public event EventHandler Click;

        /// <summary>
        /// Nothing takes focus, so no focus change is ever raised.
        /// </summary>
        public event EventHandler<FocusChangeEventArgs> FocusChange
        {
            add { }
            remove { }
        }

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void ClearFocus()
        {
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
        }

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context)
            : base(context)
        {
        }
    }

    public enum ViewStates
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public enum MotionEventActions
    {
        Up = 1
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; }

        public float RawX { get; }
    }
}
