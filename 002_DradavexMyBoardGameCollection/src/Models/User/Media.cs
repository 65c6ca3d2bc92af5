/*
 * User-owned media item in table _bg_Media. It is tied to a board game by BoardGameId and has a
 * type, a URL, an optional thumbnail URL and a custom flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    [Table("_bg_Media")]
    public class Media : UserEntity
    {
        private string _urlThumb;

        public string Name { get; set; }

        public MediaTypes Type { get; set; }

        public string UrlThumb
        {
            // With no thumbnail set, the main Url is returned. Setting null brings this fallback
            // back.
            get => this._urlThumb ?? this.Url;
            set => this._urlThumb = value;
        }

        public string Url { get; set; }

        public bool IsCustom { get; set; }

        public string BoardGameId { get; set; }

        public override string ToString()
        {
            return "Type: " + this.Type.ToString() + ". Name: " + this.Name; 
        }
    }
}
