/*
 * Makes a toolbar item whose icon is a glyph from the icon font, built when the item is given a
 * parent. Glyph and GlyphColor are plain properties, so changing them afterwards does not rebuild
 * the icon.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class GlyphToolbarItem : ToolbarItem
    {
        public string Glyph { get; set; }
        public Color GlyphColor { get; set; } = Color.White;

        public GlyphToolbarItem()
        {
        }

        public GlyphToolbarItem(string text, string glyph, ICommand onTapped, object parameter = null)
        {
            Text = text;
            Glyph = glyph;
            Command = onTapped;

            // When no parameter is passed, CommandParameter keeps whatever value it already has.
            if (parameter != null)
            {
                CommandParameter = parameter;
            }
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            Load();
        }

        private void Load()
        {
            var imageSource = new FontImageSource()
            {
                FontFamily = "icon-font",
                Glyph = Glyph,
                Color = GlyphColor,
            };
            // Size is 20 on Android and 18 on iOS, and on any other platform it stays at
            // FontImageSource's default.
            if (Device.RuntimePlatform == Device.Android)
            {
                imageSource.Size = 20;
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                imageSource.Size = 18;
            }

            IconImageSource = imageSource;
        }
    }
}
