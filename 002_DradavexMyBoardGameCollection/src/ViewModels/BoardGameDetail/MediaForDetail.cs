/*
 * Describes one media entry of a board game for a detail view: its id, name, full and thumbnail
 * URLs, a MediaTypes kind, the owning game's id and two flags. Each property is stored through
 * GetValue/SetValue, so bindings are told when any of them is set.
 */
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
    public class MediaForDetail : ModelBase
    {
        public string Id
        {
            get => GetValue<string>(nameof(Id));
            set => SetValue(value, nameof(Id));
        }

        public string Name
        {
            get => GetValue<string>(nameof(Name));
            set => SetValue(value, nameof(Name));
        }

        public string Url
        {
            get => GetValue<string>(nameof(Url));
            set => SetValue(value, nameof(Url));
        }

        public string UrlThumb
        {
            get => GetValue<string>(nameof(UrlThumb));
            set => SetValue(value, nameof(UrlThumb));
        }

        public bool IsCustom
        {
            get => GetValue<bool>(nameof(IsCustom));
            set => SetValue(value, nameof(IsCustom));
        }

        public MediaTypes Type
        {
            get => GetValue<MediaTypes>(nameof(Type));
            set => SetValue(value, nameof(Type));
        }

        /// <summary>
        /// Ties the entry back to its game by id rather than by reference.
        /// </summary>
        public string BoardGameId
        {
            get => GetValue<string>(nameof(BoardGameId));
            set => SetValue(value, nameof(BoardGameId));
        }

        public bool ShowMainButton
        {
            get => GetValue<bool>(nameof(ShowMainButton));
            set => SetValue(value, nameof(ShowMainButton));
        }
    }
}
