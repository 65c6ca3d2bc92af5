/*
 * Tile model for a die: its text, glyph name and the command run on tap, all kept through the
 * base's GetValue/SetValue.
 */
using System.Windows.Input;

using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Dice
{
    public class DiceForList : ModelBase
    {
        public string Text { get => GetValue<string>(); set => SetValue(value); }

        public string GlyphName { get => GetValue<string>(); set => SetValue(value); }

        public ICommand TappedCommand { get => GetValue<ICommand>(); set => SetValue(value); }
    }
}
