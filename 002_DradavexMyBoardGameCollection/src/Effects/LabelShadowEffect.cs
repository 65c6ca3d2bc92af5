using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Effects
{
    /// <summary>
    /// Text shadow for a label; the platform effect is resolved as "Dradavex.MyBoardGameCollection.Effects.LabelShadowEffect".
    /// </summary>
    public class LabelShadowEffect : RoutingEffect
    {
        public float Radius { get; set; }
        public float DistanceX { get; set; }
        public float DistanceY { get; set; }
        public Color Color { get; set; }

        public LabelShadowEffect() : base("Dradavex.MyBoardGameCollection.Effects.LabelShadowEffect")
        {
        }
    }
}
