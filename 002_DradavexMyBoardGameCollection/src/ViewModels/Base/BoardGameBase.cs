/*
 * Holds the fields shared by board-game list items: plain Name and Year, plus BackgroundColor and
 * IsOwned, which are stored through GetValue/SetValue so bindings see their changes.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels.Base
{
    public class BoardGameBase : ForListModel
    {
        public string Name { get; set; }
        public string Year { get; set; }
        /// <summary>
        /// CloudId has no storage of its own; it reads and writes the inherited Id.
        /// </summary>
        public string CloudId
        {
            get => Id;
            set => Id = value;
        }
        public Color? BackgroundColor
        {
            get => GetValue<Color?>(nameof(BackgroundColor));
            set => SetValue(value, nameof(BackgroundColor));
        }

        public bool IsOwned
        {
            get => GetValue<bool>(nameof(IsOwned));
            set => SetValue(value, nameof(IsOwned));
        }
    }
}
