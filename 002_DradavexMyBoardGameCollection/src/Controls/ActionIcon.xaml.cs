/*
 * Forwards Title, GlyphFontFamily and Glyph straight to the TitleLabel and IconGlyph elements from
 * the XAML, so setting them changes those elements directly.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionIcon : StackLayoutEx
    {
        public string Title
        {
            get => TitleLabel.Text;
            set => TitleLabel.Text = value;
        }

        public string GlyphFontFamily
        {
            get => IconGlyph.GlyphFontFamily;
            set => IconGlyph.GlyphFontFamily = value;
        }

        public string Glyph
        {
            get => IconGlyph.GlyphName;
            set => IconGlyph.GlyphName = value;
        }

        public ActionIcon()
        {
            // This must run before any property is used, because the properties read and write
            // TitleLabel and IconGlyph, which it creates.
            InitializeComponent();
        }
    }
}
