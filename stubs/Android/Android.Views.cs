// Stand-in for Mono.Android's Android.Views/Widget/Graphics and Java.IO/Lang (not on this machine): plain objects that keep what is set on them; Toast keeps shown toasts for the host.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum SoftInput
    {
        AdjustResize = 0x10
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterVertical = 0x10,
        Center = 0x11
    }

    public class MotionEvent
    {
    }

    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        /// <summary>No view handles touches here: the host acts on the Forms elements.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => false;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public float ShadowRadius { get; private set; }
        public float ShadowDx { get; private set; }
        public float ShadowDy { get; private set; }
        public Android.Graphics.Color ShadowColor { get; private set; }

        public void SetShadowLayer(float radius, float dx, float dy, Android.Graphics.Color color)
        {
            ShadowRadius = radius;
            ShadowDx = dx;
            ShadowDy = dy;
            ShadowColor = color;
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class Toast
    {
        /// <summary>Every toast shown, oldest first; the host prints the new ones.</summary>
        public static List<Toast> Shown { get; } = new List<Toast>();

        public string Text { get; private set; }
        public ToastLength Duration { get; private set; }
        public GravityFlags Gravity { get; private set; }
        public DateTime ShownAt { get; private set; }
        public bool IsCancelled { get; private set; }

        /// <summary>Still on screen: shown, not cancelled, and within its 2 s (Short) or 3.5 s (Long).</summary>
        public bool IsVisible => ShownAt != default && !IsCancelled
            && DateTime.Now - ShownAt < TimeSpan.FromMilliseconds(Duration == ToastLength.Long ? 3500 : 2000);

        /// <summary>
        /// The context is not used here; Android uses it to build the toast's view.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast { Text = text, Duration = duration };
        }

        /// <summary>
        /// Only the gravity is kept: the x and y offsets are dropped, whereas Android shifts the
        /// toast by them from the gravity position.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;

        public void Show()
        {
            ShownAt = DateTime.Now;
            lock (Shown)
                Shown.Add(this);
        }

        public void Cancel() => IsCancelled = true;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}

namespace Java.Lang
{
    public sealed class Class
    {
        Class(System.Type type)
        {
            Type = type;
        }

        public System.Type Type { get; }

        public static Class FromType(System.Type type) => new Class(type);
    }
}
