/*
 * Extends the popup page renderer so that touch dispatch swallows any exception thrown by the base
 * class. In that case it reports the event as not handled by returning false.
 */
using System;
using Android.Content;
using Android.Views;
using Rg.Plugins.Popup.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Dradavex.MyBoardGameCollection.Droid.Renderers
{
    public class MyAppPopupPageRenderer : PopupPageRenderer
    {
        public MyAppPopupPageRenderer(Context context) : base(context)
        {
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            try
            {
                return base.DispatchTouchEvent(e);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
