/*
 * Provides the Android side of the shared label shadow effect. When attached to a label, it copies
 * the radius, offsets and color from the shared effect onto the native text view's shadow layer.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ResolutionGroupName("Dradavex.MyBoardGameCollection.Effects")]
[assembly: Xamarin.Forms.ExportEffect(typeof(Dradavex.MyBoardGameCollection.Droid.Effects.LabelShadowEffect), "LabelShadowEffect")]

namespace Dradavex.MyBoardGameCollection.Droid.Effects
{
    public class LabelShadowEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                var control = Control as TextView;
                // The first matching effect on the element supplies the values; when none is
                // attached, nothing changes.
                var shadow = (Dradavex.MyBoardGameCollection.Effects.LabelShadowEffect)Element.Effects.FirstOrDefault(e => e is Dradavex.MyBoardGameCollection.Effects.LabelShadowEffect);

                if (shadow != null)
                {
                    var radius = shadow.Radius;
                    var distanceX = shadow.DistanceX;
                    var distanceY = shadow.DistanceY;
                    var color = shadow.Color.ToAndroid();
                    control.SetShadowLayer(radius, distanceX, distanceY, color);
                }
            }
            catch (Exception ex)
            {
                // Any failure is only written to the console, and the label is left without a
                // shadow.
                System.Console.WriteLine("Cannot set property on attached control. Error: {0}", ex.Message);
            }
        }
        protected override void OnDetached()
        {
            
        }
    }

}
