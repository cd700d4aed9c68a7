// Stands in for Mono.Android's Android.Views: views with their click, focus and touch events,
// menu items and motion events. A click or touch is made by calling PerformClick, RequestFocus or
// DispatchTouchEvent, as the system does for the user.
using System;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        private IOnTouchListener touchListener;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Drawable Background { get; set; }

        public int Right { get; set; }

        public bool IsFocused { get; private set; }

        public event EventHandler Click;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public bool RequestFocus()
        {
            SetFocus(true);
            return true;
        }

        public void ClearFocus()
        {
            SetFocus(false);
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            touchListener = listener;
        }

        public bool DispatchTouchEvent(MotionEvent e) => touchListener?.OnTouch(this, e) ?? false;

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
        }

        private void SetFocus(bool hasFocus)
        {
            if (IsFocused == hasFocus)
            {
                return;
            }

            IsFocused = hasFocus;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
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
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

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
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float rawX)
        {
            Action = action;
            RawX = rawX;
        }

        public MotionEventActions Action { get; }

        public float RawX { get; }
    }
}
