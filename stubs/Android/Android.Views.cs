// Stand-in for Mono.Android's Android.Views as far as this app calls it: views keep the position and
// size the renderer pass gives them and raise Touch for the motion events a device program
// dispatches; GestureDetector turns those events into OnDown / OnShowPress / OnSingleTapUp /
// OnSingleTapConfirmed / OnLongPress / OnDoubleTap / OnScroll / OnFling as Android's does.
// Nothing is drawn: Draw hands OnDraw a canvas of the view's size.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using HeadlessAndroid;

namespace Android.Views
{
    /// <summary>
    /// Views keep the rectangle from their latest Layout and a dirty flag that Invalidate sets and
    /// Draw clears. A motion event goes to a view's Touch handlers first, and reaches OnTouchEvent
    /// only if the handlers clear Handled or the view is disabled. GestureDetector keeps the state
    /// of one gesture across calls, so events must arrive as a Down, then Moves, then an Up or
    /// Cancel. Its delayed callbacks are posted to Host.Loop after a thread-pool delay, and a
    /// Remove marks a callback so that it is skipped when it comes due.
    /// </summary>
    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public enum OverScrollMode
    {
        Always = 0,
        IfContentScrolls = 1,
        Never = 2,
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum FeedbackConstants
    {
        KeyboardTap = 3,
    }

    [Flags]
    public enum FeedbackFlags
    {
        IgnoreGlobalSetting = 2,
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
    }

    public class View : Java.Lang.Object
    {
        int mintLeft, mintTop, mintRight, mintBottom;
        Rect mclsGlobalRect = new Rect();
        bool mblnShown = true;
        int mintScrollX, mintScrollY;

        public View(Context context)
        {
            Context = context;
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;

        public ViewGroup Parent { get; internal set; }

        public int Left => mintLeft;
        public int Top => mintTop;
        public int Right => mintRight;
        public int Bottom => mintBottom;
        public int Width => mintRight - mintLeft;
        public int Height => mintBottom - mintTop;

        public bool Enabled { get; set; } = true;

        public ViewStates Visibility { get; set; } = ViewStates.Visible;

        public bool WillNotDraw { get; private set; }

        public LayerType LayerType { get; private set; }

        public OverScrollMode OverScrollMode { get; set; }

        public Android.Graphics.Drawables.Drawable Background { get; set; }

        public int ScrollX => mintScrollX;
        public int ScrollY => mintScrollY;

        /// <summary>True after Invalidate until the next draw pass.</summary>
        internal bool IsDirty { get; private set; } = true;

        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<GenericMotionEventArgs> GenericMotion;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        internal bool HasTouchHandlers => Touch != null;

        /// <summary>Places the view: position relative to its parent view, and its rectangle on screen.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            int oldW = Width, oldH = Height;
            bool changed = l != mintLeft || t != mintTop || r != mintRight || b != mintBottom;
            mintLeft = l;
            mintTop = t;
            mintRight = r;
            mintBottom = b;
            if (changed && (oldW != Width || oldH != Height))
            {
                OnSizeChanged(Width, Height, oldW, oldH);
                Invalidate();
            }
            if (changed) OnLayout(true, l, t, r, b);
        }

        internal void ScreenPlace(Rect global, bool shown)
        {
            mclsGlobalRect = global;
            mblnShown = shown;
        }

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        /// <summary>The visible part of the view in screen coordinates; false when nothing of it is visible.</summary>
        public bool GetGlobalVisibleRect(Rect r)
        {
            var screen = new Rect(0, 0, Host.ScreenWidthPixels, Host.ScreenHeightPixels);
            var g = new Rect(mclsGlobalRect);
            bool visible = mblnShown && Visibility == ViewStates.Visible && Width > 0 && Height > 0 && g.Intersect(screen);
            r.Set(g);
            return visible;
        }

        /// <summary>
        /// Fills the whole screen in this stub, while Android's gives the window's visible area,
        /// which leaves out system decorations such as the status bar and a shown soft keyboard.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect) => outRect.Set(0, 0, Host.ScreenWidthPixels, Host.ScreenHeightPixels);

        /// <summary>
        /// Always returns true and makes no vibration, while Android's returns whether the feedback
        /// was actually performed.
        /// </summary>
        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant, FeedbackFlags flags) => true;

        public void Invalidate() => IsDirty = true;

        public void SetWillNotDraw(bool willNotDraw) => WillNotDraw = willNotDraw;

        public void SetLayerType(LayerType layerType, Paint paint)
        {
            LayerType = layerType;
            Invalidate();
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new Android.Graphics.Drawables.ColorDrawable(color);
            Invalidate();
        }

        [Obsolete]
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) => Background = d;

        public void ScrollTo(int x, int y)
        {
            int oldX = mintScrollX, oldY = mintScrollY;
            mintScrollX = x;
            mintScrollY = y;
            if (oldX != x || oldY != y) ScrollChange?.Invoke(this, new ScrollChangeEventArgs(x, y, oldX, oldY));
        }

        /// <summary>Hands a motion event to the view: the Touch handlers (which consume it unless they
        /// clear Handled), else OnTouchEvent.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            var handler = Touch;
            if (handler != null && Enabled)
            {
                var args = new TouchEventArgs(true, e);
                handler(this, args);
                if (args.Handled) return true;
            }
            // ViewGroup does not override this in the stub, so a group never passes a touch on to
            // its children, unlike Android's ViewGroup, which offers the event to the child under
            // the touch first.
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>Draws the view on the canvas (OnDraw; nothing reaches a screen).</summary>
        public void Draw(Canvas canvas)
        {
            // Only OnDraw runs here, while Android's Draw also paints the Background and, for a
            // group, its children.
            IsDirty = false;
            OnDraw(canvas);
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class GenericMotionEventArgs : EventArgs
        {
            public GenericMotionEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            {
                ScrollX = scrollX;
                ScrollY = scrollY;
                OldScrollX = oldScrollX;
                OldScrollY = oldScrollY;
            }

            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> mlstChildren = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
            SetWillNotDraw(true);
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => mlstChildren.Count;

        public View GetChildAt(int index) => mlstChildren[index];

        public void AddView(View child)
        {
            child.Parent?.RemoveView(child);
            mlstChildren.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            if (mlstChildren.Remove(child)) child.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var c in mlstChildren) c.Parent = null;
            mlstChildren.Clear();
        }
    }

    public sealed class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new View(context);
        }

        public View DecorView { get; }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    [Flags]
    public enum MetaKeyStates
    {
        None = 0,
    }

    /// <summary>A touch event; coordinates in pixels, raw ones on the screen, X/Y in the receiving view.</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        MotionEvent(long downTime, long eventTime, MotionEventActions action, float rawX, float rawY)
        {
            DownTime = downTime;
            EventTime = eventTime;
            Action = action;
            RawX = rawX;
            RawY = rawY;
            X = rawX;
            Y = rawY;
        }

        /// <summary>A new event at screen position (x, y), as the touch screen reports it.</summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState) =>
            new MotionEvent(downTime, eventTime, action, x, y);

        public static MotionEvent Obtain(MotionEvent other)
        {
            var e = new MotionEvent(other.DownTime, other.EventTime, other.Action, other.RawX, other.RawY);
            e.X = other.X;
            e.Y = other.Y;
            return e;
        }

        public MotionEventActions Action { get; }

        public long DownTime { get; }

        public long EventTime { get; }

        public float RawX { get; }

        public float RawY { get; }

        public float X { get; private set; }

        public float Y { get; private set; }

        public float GetX() => X;

        public float GetY() => Y;

        /// <summary>
        /// Always 1 in this stub, which carries a single pointer, while Android's counts every
        /// finger that is down.
        /// </summary>
        public int PointerCount => 1;

        /// <summary>Moves the view-relative coordinates (Android does this as the event travels down the views).</summary>
        public void OffsetLocation(float deltaX, float deltaY)
        {
            X += deltaX;
            Y += deltaY;
        }

        /// <summary>
        /// Does nothing here, while Android's returns the event to a pool, after which the event
        /// must not be used.
        /// </summary>
        public void Recycle()
        {
        }

        public override string ToString() => "MotionEvent { action=" + Action + ", x=" + X + ", y=" + Y + " }";
    }

    /// <summary>Detects gestures from the motion events given to OnTouchEvent as Android's does, with its
    /// timings (show press 100 ms, long press 100 + 500 ms, double tap 300 ms) and touch slop (8 dp).
    /// The delayed callbacks run on the main thread.</summary>
    public class GestureDetector : Java.Lang.Object
    {
        const int TapTimeout = 100;
        const int LongPressTimeout = 500;
        const int DoubleTapTimeout = 300;
        const int DoubleTapMinTime = 40;
        const int MinimumFlingVelocity = 50;   // dp per second

        readonly IOnGestureListener mclsListener;
        IOnDoubleTapListener mclsDoubleTapListener;
        MotionEvent mclsCurrentDown, mclsPreviousUp;
        bool mblnStillDown, mblnInLongPress, mblnAlwaysInTapRegion, mblnAlwaysInBiggerTapRegion, mblnDeferConfirmSingleTap, mblnIsDoubleTapping;
        float mfltLastX, mfltLastY, mfltDownX, mfltDownY;
        Pending mclsTap, mclsShowPress, mclsLongPress;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            mclsListener = listener;
            mclsDoubleTapListener = listener as IOnDoubleTapListener;
        }

        protected GestureDetector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool IsLongpressEnabled { get; set; } = true;

        static float Slop => 8 * Host.Density;

        sealed class Pending
        {
            public bool Removed;
        }

        static Pending Send(long atUptime, Action action)
        {
            var p = new Pending();
            long delay = Math.Max(0, atUptime - Host.ElapsedRealtime);
            System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(delay)).ContinueWith(_ => Host.Loop.Post(() =>
            {
                if (p.Removed) return;
                p.Removed = true;
                action();
            }), System.Threading.Tasks.TaskScheduler.Default);
            return p;
        }

        static bool Has(Pending p) => p != null && !p.Removed;

        static void Remove(ref Pending p)
        {
            if (p != null) p.Removed = true;
            p = null;
        }

        public bool OnTouchEvent(MotionEvent ev)
        {
            bool handled = false;
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    if (mclsDoubleTapListener != null)
                    {
                        bool hadTapMessage = Has(mclsTap);
                        Remove(ref mclsTap);
                        if (mclsCurrentDown != null && mclsPreviousUp != null && hadTapMessage && IsConsideredDoubleTap(mclsCurrentDown, mclsPreviousUp, ev))
                        {
                            mblnIsDoubleTapping = true;
                            handled |= mclsDoubleTapListener.OnDoubleTap(mclsCurrentDown);
                            handled |= mclsDoubleTapListener.OnDoubleTapEvent(ev);
                        }
                        else
                        {
                            mclsTap = Send(ev.EventTime + DoubleTapTimeout, () =>
                            {
                                // no second tap came: the single tap is confirmed (or deferred to the up)
                                if (!mblnStillDown) mclsDoubleTapListener.OnSingleTapConfirmed(mclsCurrentDown);
                                else mblnDeferConfirmSingleTap = true;
                            });
                        }
                    }
                    mfltDownX = mfltLastX = ev.GetX();
                    mfltDownY = mfltLastY = ev.GetY();
                    mclsCurrentDown = MotionEvent.Obtain(ev);
                    mblnAlwaysInTapRegion = true;
                    mblnAlwaysInBiggerTapRegion = true;
                    mblnStillDown = true;
                    mblnInLongPress = false;
                    mblnDeferConfirmSingleTap = false;
                    if (IsLongpressEnabled)
                    {
                        Remove(ref mclsLongPress);
                        mclsLongPress = Send(mclsCurrentDown.DownTime + TapTimeout + LongPressTimeout, () =>
                        {
                            Remove(ref mclsTap);
                            mblnDeferConfirmSingleTap = false;
                            mblnInLongPress = true;
                            mclsListener.OnLongPress(mclsCurrentDown);
                        });
                    }
                    var down = mclsCurrentDown;
                    mclsShowPress = Send(mclsCurrentDown.DownTime + TapTimeout, () => mclsListener.OnShowPress(down));
                    handled |= mclsListener.OnDown(ev);
                    break;

                case MotionEventActions.Move:
                    if (mblnInLongPress || mclsCurrentDown == null) break;
                    float scrollX = mfltLastX - ev.GetX(), scrollY = mfltLastY - ev.GetY();
                    if (mblnIsDoubleTapping)
                    {
                        handled |= mclsDoubleTapListener.OnDoubleTapEvent(ev);
                    }
                    else if (mblnAlwaysInTapRegion)
                    {
                        float dx = ev.GetX() - mfltDownX, dy = ev.GetY() - mfltDownY, distance = dx * dx + dy * dy;
                        if (distance > Slop * Slop)
                        {
                            handled = mclsListener.OnScroll(mclsCurrentDown, ev, scrollX, scrollY);
                            mfltLastX = ev.GetX();
                            mfltLastY = ev.GetY();
                            mblnAlwaysInTapRegion = false;
                            Remove(ref mclsTap);
                            Remove(ref mclsShowPress);
                            Remove(ref mclsLongPress);
                        }
                        if (distance > 4 * Slop * Slop) mblnAlwaysInBiggerTapRegion = false;
                    }
                    else if (Math.Abs(scrollX) >= 1 || Math.Abs(scrollY) >= 1)
                    {
                        handled = mclsListener.OnScroll(mclsCurrentDown, ev, scrollX, scrollY);
                        mfltLastX = ev.GetX();
                        mfltLastY = ev.GetY();
                    }
                    break;

                case MotionEventActions.Up:
                    mblnStillDown = false;
                    var currentUp = MotionEvent.Obtain(ev);
                    if (mblnIsDoubleTapping)
                    {
                        handled |= mclsDoubleTapListener.OnDoubleTapEvent(ev);
                    }
                    else if (mblnInLongPress)
                    {
                        Remove(ref mclsTap);
                        mblnInLongPress = false;
                    }
                    else if (mblnAlwaysInTapRegion && mclsCurrentDown != null)
                    {
                        handled = mclsListener.OnSingleTapUp(ev);
                        if (mblnDeferConfirmSingleTap && mclsDoubleTapListener != null) mclsDoubleTapListener.OnSingleTapConfirmed(ev);
                    }
                    else if (mclsCurrentDown != null)
                    {
                        // Velocity is averaged over the whole gesture from down to up, with the
                        // time floored at 1 ms; for example, a 300 px move in 150 ms gives 2000
                        // px/s. Android's detector instead measures the most recent movement with
                        // a VelocityTracker.
                        float seconds = Math.Max(1, ev.EventTime - mclsCurrentDown.EventTime) / 1000f;
                        float vx = (ev.GetX() - mclsCurrentDown.GetX()) / seconds, vy = (ev.GetY() - mclsCurrentDown.GetY()) / seconds;
                        float min = MinimumFlingVelocity * Host.Density;
                        if (Math.Abs(vx) > min || Math.Abs(vy) > min) handled = mclsListener.OnFling(mclsCurrentDown, ev, vx, vy);
                    }
                    mclsPreviousUp = currentUp;
                    mblnIsDoubleTapping = false;
                    mblnDeferConfirmSingleTap = false;
                    Remove(ref mclsShowPress);
                    Remove(ref mclsLongPress);
                    break;

                case MotionEventActions.Cancel:
                    Remove(ref mclsShowPress);
                    Remove(ref mclsLongPress);
                    Remove(ref mclsTap);
                    mblnStillDown = false;
                    mblnIsDoubleTapping = false;
                    mblnInLongPress = false;
                    mblnDeferConfirmSingleTap = false;
                    break;
            }
            return handled;
        }

        bool IsConsideredDoubleTap(MotionEvent firstDown, MotionEvent firstUp, MotionEvent secondDown)
        {
            if (!mblnAlwaysInBiggerTapRegion) return false;
            long delta = secondDown.EventTime - firstUp.EventTime;
            if (delta > DoubleTapTimeout || delta < DoubleTapMinTime) return false;
            float dx = firstDown.GetX() - secondDown.GetX(), dy = firstDown.GetY() - secondDown.GetY();
            float slop = 100 * Host.Density;
            return dx * dx + dy * dy < slop * slop;
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public interface IOnDoubleTapListener : IJavaObject
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public SimpleOnGestureListener()
            {
            }

            protected SimpleOnGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
            public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }

    public sealed class Display : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at Rotation0 in this stub, while Android's reports the display's current rotation.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;

        public void GetRealMetrics(Android.Util.DisplayMetrics outMetrics) => outMetrics.SetTo(Android.Util.DisplayMetrics.Current());

    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();

        public Display DefaultDisplay { get; } = new Display();
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>Present so that the namespace exists (the parts import it); the soft keyboard is not stood in for.</summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        InputMethodManager()
        {
        }
    }
}
