/*
 * User-owned tag in table _bg_Tag with a name, a description and two colors. Only the hex strings
 * are persisted. The Xamarin.Forms Color properties convert them on each access, and SQLite, EF
 * and JSON all skip those properties.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using SQLite;
using TableAttribute = System.ComponentModel.DataAnnotations.Schema.TableAttribute;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    [Table("_bg_Tag")]
    public class Tag : UserEntity
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string TextColorAsHex { get; set; }

        public string BackgroundColorAsHex { get; set; }

        [JsonIgnore]
        [NotMapped]
        [Ignore]
        public Xamarin.Forms.Color TextColor
        {
            // A missing text color reads as White, and any other value is parsed by Color.FromHex.
            get => string.IsNullOrEmpty(this.TextColorAsHex) ? Xamarin.Forms.Color.White : Xamarin.Forms.Color.FromHex(this.TextColorAsHex);
            set => this.TextColorAsHex = value.GetHexString();
        }

        [JsonIgnore]
        [NotMapped]
        [Ignore]
        public Xamarin.Forms.Color BackgroundColor
        {
            // A missing background color reads as Black, and any other value is parsed by
            // Color.FromHex.
            get => string.IsNullOrEmpty(this.BackgroundColorAsHex) ? Xamarin.Forms.Color.Black : Xamarin.Forms.Color.FromHex(this.BackgroundColorAsHex);
            set => this.BackgroundColorAsHex = value.GetHexString();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
