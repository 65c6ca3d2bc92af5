/*
 * Pinching sets Content.Scale between 1 and 4 and moves TranslationX/Y so the point under the
 * fingers stays in place. Panning moves the content only while it is zoomed. Both paths pass
 * through Clamp, so the scaled content always covers the container. _x and _y hold the translation
 * at pan start, because TotalX and TotalY are measured from that start.
 */
using System;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    /// <summary>
    /// Holds one view that can be zoomed by pinching (1x to 4x) and moved by panning while zoomed.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        private double _x;
        private double _y;

        public PinchToZoomContainer()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (Content == null)
            {
                return;
            }

            if (e.Status == GestureStatus.Started)
            {
                // With the anchor at the top-left, the scaled content's left edge sits exactly at
                // TranslationX, which the math below relies on.
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
            else if (e.Status == GestureStatus.Running)
            {
                // e.Scale is the change since the last update, so it multiplies the current scale.
                var scale = Math.Max(1, Math.Min(4, Content.Scale * e.Scale));
                // Keeps the pinch origin under the fingers while the scale changes.
                var originX = e.ScaleOrigin.X * Width;
                var originY = e.ScaleOrigin.Y * Height;
                // Example: Width 100, origin 0.5, translation 0, scale going from 1 to 2. originX
                // is 50, and 50 - (50 - 0) * 2 / 1 gives -50. Clamp allows -100 to 0, so -50 is
                // kept, and the centre stays under the fingers.
                Content.TranslationX = Clamp(originX - (originX - Content.TranslationX) * scale / Content.Scale, Width, scale);
                Content.TranslationY = Clamp(originY - (originY - Content.TranslationY) * scale / Content.Scale, Height, scale);
                Content.Scale = scale;
            }
            else if (e.Status == GestureStatus.Completed && Content.Scale <= 1)
            {
                Content.TranslationX = 0;
                Content.TranslationY = 0;
            }
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (Content == null || Content.Scale <= 1)
            {
                return;
            }

            if (e.StatusType == GestureStatus.Started)
            {
                _x = Content.TranslationX;
                _y = Content.TranslationY;
            }
            else if (e.StatusType == GestureStatus.Running)
            {
                Content.TranslationX = Clamp(_x + e.TotalX, Width, Content.Scale);
                Content.TranslationY = Clamp(_y + e.TotalY, Height, Content.Scale);
            }
        }

        private static double Clamp(double translation, double size, double scale)
        {
            // The allowed range is -size*(scale-1) up to 0; at scale 1 the only value is 0.
            return Math.Min(0, Math.Max(-size * (scale - 1), translation));
        }
    }
}
