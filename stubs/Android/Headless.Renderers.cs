// Stand-in for Xamarin.Forms' Android platform's view tree (Platform, the packagers and layout
// renderers): for each element of the visible page tree it marks the element platform-enabled,
// creates the renderer the app exports with [assembly: ExportRenderer] once (SetElement), lays the
// page out at screen size, places each renderer's view at its element's bounds (pixels), draws the
// views that want drawing (nothing reaches a screen) and sends Appearing / Disappearing. Renderers of
// elements that left the tree are disposed. Touch hands motion events to the view under a point, as
// Android's view system does; Tap is a touch down and up at an element's centre.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using Rect = Android.Graphics.Rect;
using XView = Xamarin.Forms.View;

namespace HeadlessAndroid
{
    /// <summary>An element of the visible tree with its bounds on screen in dp.</summary>
    public sealed class VisibleElement
    {
        internal VisibleElement(Element element, Rectangle bounds, bool shown, int depth)
        {
            Element = element;
            Bounds = bounds;
            Shown = shown;
            Depth = depth;
        }

        public Element Element { get; }

        /// <summary>Absolute bounds on screen, in dp (device-independent pixels).</summary>
        public Rectangle Bounds { get; }

        /// <summary>False when the element or one of its ancestors is not visible.</summary>
        public bool Shown { get; }

        public int Depth { get; }
    }

    public sealed class RendererRegistry
    {
        readonly Dictionary<Type, Type> mdicExports = new Dictionary<Type, Type>();
        readonly HashSet<Assembly> mlstScanned = new HashSet<Assembly>();
        readonly Dictionary<Element, IVisualElementRenderer> mdicRenderers = new Dictionary<Element, IVisualElementRenderer>();
        readonly List<(IVisualElementRenderer Renderer, bool Shown)> mlstOrder = new List<(IVisualElementRenderer, bool)>();
        Application mclsApplication;
        Android.Content.Context mclsContext;
        Page mclsMain, mclsLeaf;
        VisualElement mclsFocused;
        bool mblnWalkPending, mblnWalking, mblnWalkAgain;
        AView mclsTouchTarget;

        public Application Application => mclsApplication;

        internal void Attach(Application app, Android.Content.Context context)
        {
            if (mclsApplication != null && mclsApplication != app) Detach(null);
            mclsApplication = app;
            mclsContext = context;
            app.DescendantAdded += Application_DescendantAdded;
            app.DescendantRemoved += Application_DescendantChanged;
            app.ModalPushed += Application_ModalChanged;
            app.ModalPopped += Application_ModalChanged;
            Walk();
        }

        internal void Detach(Android.Content.Context context)
        {
            if (context != null && context != mclsContext) return;
            if (mclsApplication != null)
            {
                mclsApplication.DescendantAdded -= Application_DescendantAdded;
                mclsApplication.DescendantRemoved -= Application_DescendantChanged;
                mclsApplication.ModalPushed -= Application_ModalChanged;
                mclsApplication.ModalPopped -= Application_ModalChanged;
            }
            foreach (var r in mdicRenderers.Values.ToList()) r.Dispose();
            mdicRenderers.Clear();
            mlstOrder.Clear();
            mclsApplication = null;
            mclsMain = mclsLeaf = null;
        }

        void Application_DescendantChanged(object sender, ElementEventArgs e) => WalkSchedule();

        /// <summary>As Android's packagers do, a child added under a rendered parent gets its renderer at
        /// once (on the main thread), so it is platform-enabled and can be measured before the next pass.</summary>
        void Application_DescendantAdded(object sender, ElementEventArgs e)
        {
            if (!Host.Loop.IsInvokeRequired && e.Element.Parent is VisualElement { IsPlatformEnabled: true }) Realize(e.Element, new HashSet<Element>());
            WalkSchedule();
        }

        void Application_ModalChanged(object sender, EventArgs e) => WalkSchedule();

        /// <summary>Runs a walk on the main thread soon (once, however often it is asked).</summary>
        public void WalkSchedule()
        {
            if (mblnWalkPending) return;
            mblnWalkPending = true;
            Host.Loop.Post(() =>
            {
                mblnWalkPending = false;
                Walk();
            });
        }

        /// <summary>The renderer type exported for an element type (or its nearest base type), or null.</summary>
        public Type RendererTypeGet(Type elementType)
        {
            ExportsScan();
            for (var t = elementType; t != null; t = t.BaseType)
                if (mdicExports.TryGetValue(t, out var r)) return r;
            return null;
        }

        public IVisualElementRenderer GetRenderer(Element element) =>
            element != null && mdicRenderers.TryGetValue(element, out var r) ? r : null;

        public IReadOnlyDictionary<Element, IVisualElementRenderer> Renderers => mdicRenderers;

        void ExportsScan()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || !mlstScanned.Add(asm)) continue;
                IEnumerable<ExportRendererAttribute> exports;
                try
                {
                    exports = asm.GetCustomAttributes<ExportRendererAttribute>().ToList();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var a in exports) mdicExports[a.ElementType] = a.RendererType;
            }
        }

        /// <summary>The page tree now shown: the top modal page, else the main page.</summary>
        public Page RootPage
        {
            get
            {
                var main = mclsApplication?.MainPage;
                return main == null ? null : main.Navigation.ModalStack.LastOrDefault() ?? main;
            }
        }

        static Page Leaf(Page p) => p is IPageContainer<Page> { CurrentPage: { } c } ? Leaf(c) : p is FlyoutPage f ? Leaf(f.Detail) : p;

        /// <summary>The children on screen: only the current page of a page container; the rows of a list view.</summary>
        public static IEnumerable<Element> Kids(Element e) => e switch
        {
            IPageContainer<Page> pc => pc.CurrentPage == null ? new Element[0] : new Element[] { pc.CurrentPage },
            FlyoutPage fp => new Element[] { fp.Flyout, fp.Detail }.Where(x => x != null),
            ListView lv => ((ITemplatedItemsView<Cell>)lv).TemplatedItems,
            _ => e.LogicalChildren,
        };

        /// <summary>The renderer pass: realize, lay out, place, draw. Returns the page shown (the leaf).</summary>
        public Page Walk()
        {
            if (mblnWalking)
            {
                mblnWalkAgain = true;
                return mclsLeaf;
            }
            mblnWalking = true;
            try
            {
                do
                {
                    mblnWalkAgain = false;
                    WalkOnce();
                }
                while (mblnWalkAgain);
            }
            finally
            {
                mblnWalking = false;
            }
            return mclsLeaf;
        }

        void WalkOnce()
        {
            var root = RootPage;
            if (root == null) return;
            var alive = new HashSet<Element>();
            Realize(root, alive);
            foreach (var gone in mdicRenderers.Keys.Where(k => !alive.Contains(k) && !InTree(k)).ToList())
            {
                var r = mdicRenderers[gone];
                mdicRenderers.Remove(gone);
                if (mclsTouchTarget == r.View) mclsTouchTarget = null;
                r.Dispose();
            }
            var main = mclsApplication.MainPage;
            var leaf = Leaf(root);
            if (main != mclsMain)
            {
                var old = mclsMain;
                mclsMain = main;
                old?.SendDisappearing();
                main.SendAppearing();
            }
            else if (leaf != mclsLeaf)
            {
                mclsLeaf?.SendDisappearing();
                leaf.SendAppearing();
            }
            mclsLeaf = leaf;
            root.Layout(new Rectangle(0, 0, Host.ScreenWidthPixels / Host.Density, Host.ScreenHeightPixels / Host.Density));
            CellsLayout(root);
            mlstOrder.Clear();
            Place(root, 0, 0, 0, 0, true);
            foreach (var (r, shown) in mlstOrder)
            {
                var v = r.View;
                if (shown && v.IsDirty && v.Width > 0 && v.Height > 0 && (!v.WillNotDraw || v.Background != null)) v.Draw(new Canvas(v.Width, v.Height));
            }
        }

        /// <summary>True while the element is still in the application's tree (a page under the current one, say).</summary>
        bool InTree(Element e)
        {
            for (var p = e; p != null; p = p.Parent)
                if (p is Application) return p == mclsApplication;
            return false;
        }

        void Realize(Element e, HashSet<Element> alive)
        {
            alive.Add(e);
            if (e is VisualElement v)
            {
                if (!v.IsPlatformEnabled)
                {
                    v.IsPlatformEnabled = true;
                    v.FocusChangeRequested += (_, a) =>
                    {
                        if (a.Focus && mclsFocused != null && mclsFocused != v) mclsFocused.Unfocus();
                        v.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, a.Focus);
                        mclsFocused = a.Focus ? v : null;
                        a.Result = true;
                    };
                }
                if (!mdicRenderers.ContainsKey(e))
                {
                    var type = RendererTypeGet(e.GetType());
                    if (type != null) RendererCreate(v, type);
                }
            }
            foreach (var c in Kids(e).ToList()) Realize(c, alive);
        }

        void RendererCreate(VisualElement element, Type type)
        {
            var context = mclsContext ?? Xamarin.Forms.Forms.Context ?? Android.App.Application.Context;
            var ctor = type.GetConstructor(new[] { typeof(Android.Content.Context) });
            var renderer = (IVisualElementRenderer)(ctor != null ? ctor.Invoke(new object[] { context }) : Activator.CreateInstance(type));
            mdicRenderers[element] = renderer;
            renderer.SetElement(element);
        }

        static void CellsLayout(Element e)
        {
            if (e is ListView lv)
            {
                double y = 0;
                foreach (var cell in ((ITemplatedItemsView<Cell>)lv).TemplatedItems)
                {
                    double h = lv.RowHeight > 0 && !lv.HasUnevenRows ? lv.RowHeight : cell.Height > 0 ? cell.Height
                             : cell is ViewCell { View: { } m } ? m.Measure(lv.Width, double.PositiveInfinity).Request.Height : 48;
                    if (cell is ViewCell { View: { } cv }) cv.Layout(new Rectangle(0, y, lv.Width, h));
                    y += h;
                }
            }
            foreach (var c in Kids(e).ToList()) CellsLayout(c);
        }

        static int Px(double dp) => (int)Math.Round(dp * Host.Density);

        /// <summary>Places renderer views: position relative to the nearest ancestor with a renderer, screen rectangle.</summary>
        void Place(Element e, double ox, double oy, double parentX, double parentY, bool shown)
        {
            var v = e as VisualElement;
            var b = v?.Bounds ?? default;
            double x = ox + b.X, y = oy + b.Y;
            shown = shown && (v == null || v.IsVisible);
            if (v != null && mdicRenderers.TryGetValue(e, out var r))
            {
                var view = r.View;
                view.Layout(Px(x - parentX), Px(y - parentY), Px(x - parentX + b.Width), Px(y - parentY + b.Height));
                view.ScreenPlace(new Rect(Px(x), Px(y), Px(x + b.Width), Px(y + b.Height)), shown);
                mlstOrder.Add((r, shown));
                parentX = x;
                parentY = y;
            }
            if (e is ScrollView sv)
            {
                x -= sv.ScrollX;
                y -= sv.ScrollY;
            }
            foreach (var c in Kids(e)) Place(c, x, y, parentX, parentY, shown);
        }

        /// <summary>The visible tree of the page shown (after a walk), with bounds on screen in dp.</summary>
        public List<VisibleElement> VisibleTree()
        {
            Walk();
            var result = new List<VisibleElement>();
            var root = RootPage;
            if (root != null) Collect(root, 0, 0, true, 0, result);
            return result;
        }

        static void Collect(Element e, double ox, double oy, bool shown, int depth, List<VisibleElement> result)
        {
            var v = e as VisualElement;
            var b = v?.Bounds ?? default;
            double x = ox + b.X, y = oy + b.Y;
            shown = shown && (v == null || v.IsVisible);
            result.Add(new VisibleElement(e, new Rectangle(x, y, b.Width, b.Height), shown, depth));
            if (e is ScrollView sv)
            {
                x -= sv.ScrollX;
                y -= sv.ScrollY;
            }
            foreach (var c in Kids(e)) Collect(c, x, y, shown, depth + 1, result);
        }

        /// <summary>A finger on the screen at (x, y) in pixels: the event goes to the top-most shown view
        /// under the point that consumes it (the one that took the down gets the rest of the gesture).
        /// Returns true when a view consumed it. Call on the main thread.</summary>
        public bool Touch(MotionEventActions action, float x, float y, long downTime = -1)
        {
            if (action == MotionEventActions.Down) Walk();
            long now = Android.OS.SystemClock.ElapsedRealtime();
            var e = MotionEvent.Obtain(downTime < 0 ? now : downTime, now, action, x, y, MetaKeyStates.None);
            bool handled = false;
            if (action == MotionEventActions.Down)
            {
                mclsTouchTarget = null;
                var rect = new Rect();
                for (int i = mlstOrder.Count - 1; i >= 0 && mclsTouchTarget == null; i--)
                {
                    var view = mlstOrder[i].Renderer.View;
                    if (!mlstOrder[i].Shown || !view.GetGlobalVisibleRect(rect) || !rect.Contains((int)x, (int)y)) continue;
                    if (Dispatch(view, e, rect))
                    {
                        mclsTouchTarget = view;
                        handled = true;
                    }
                }
            }
            else if (mclsTouchTarget != null)
            {
                var rect = new Rect();
                mclsTouchTarget.GetGlobalVisibleRect(rect);
                handled = Dispatch(mclsTouchTarget, e, rect);
                if (action == MotionEventActions.Up || action == MotionEventActions.Cancel) mclsTouchTarget = null;
            }
            return handled;
        }

        static bool Dispatch(AView view, MotionEvent e, Rect screenRect)
        {
            var local = MotionEvent.Obtain(e);
            local.OffsetLocation(-screenRect.Left, -screenRect.Top);
            return view.DispatchTouchEvent(local);
        }

        /// <summary>Typing into an input element: it gets the focus, and the text goes into the native
        /// field of its renderer (which passes it to the element), else straight to the element's Text.</summary>
        public void TypeText(InputView element, string text)
        {
            Walk();
            element.Focus();
            var control = GetRenderer(element)?.GetType().GetProperty("Control")?.GetValue(GetRenderer(element)) as Android.Widget.EditText;
            if (control != null) control.Text = text;
            else element.SetValueFromRenderer(element is Entry ? Entry.TextProperty : Editor.TextProperty, text);
        }

        /// <summary>True when the top-most shown view at the point (in pixels) is the element's or one in it.</summary>
        bool TopElementIs(VisualElement element, float x, float y)
        {
            var rect = new Rect();
            for (int i = mlstOrder.Count - 1; i >= 0; i--)
            {
                if (!mlstOrder[i].Shown || !mlstOrder[i].Renderer.View.GetGlobalVisibleRect(rect) || !rect.Contains((int)x, (int)y)) continue;
                for (Element e = mlstOrder[i].Renderer.Element; e != null; e = e.Parent)
                {
                    if (e == element) return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>A tap on the element: a touch down and up where it shows (its centre unless another view covers that). When no view takes the
        /// touch, the element's own tap is performed as Forms' default renderers would (a button's
        /// Clicked, tap gesture recognizers). Returns false when nothing took the tap.</summary>
        public bool Tap(VisualElement element)
        {
            var item = VisibleTree().FirstOrDefault(i => i.Element == element)
                ?? throw new InvalidOperationException("The element is not on the page shown: " + element);
            float cx = Px(item.Bounds.X + item.Bounds.Width / 2), cy = Px(item.Bounds.Y + item.Bounds.Height / 2);
            // A finger goes where the element shows: its centre, else the first point of a grid over it
            // that no other view drawn over it covers.
            float[] fractions = { 0.5f, 0.25f, 0.75f, 0.1f, 0.9f };
            var found = fractions.SelectMany(fy => fractions.Select(fx => (X: Px(item.Bounds.X + item.Bounds.Width * fx), Y: Px(item.Bounds.Y + item.Bounds.Height * fy))))
                .FirstOrDefault(p => TopElementIs(element, p.X, p.Y));
            if (found != default) (cx, cy) = found;
            long down = Android.OS.SystemClock.ElapsedRealtime();
            if (Touch(MotionEventActions.Down, cx, cy, down))
            {
                Touch(MotionEventActions.Up, cx, cy, down);
                return true;
            }
            for (Element e = element; e != null; e = e.Parent)
            {
                if (e is Button button)
                {
                    if (!button.IsEnabled) return false;
                    ((IButtonController)button).SendClicked();
                    return true;
                }
                if (e is XView view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    if (!view.IsEnabled) return false;
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
                    return true;
                }
            }
            return false;
        }
    }
}
