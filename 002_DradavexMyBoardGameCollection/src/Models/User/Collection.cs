/*
 * User-owned collection in table _bg_Collection with a name, a description and a color. Only the
 * hex string is persisted. The Xamarin.Forms Color property converts it on each get and set, and
 * SQLite, EF and JSON all skip that property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using SQLite;
using TableAttribute = System.ComponentModel.DataAnnotations.Schema.TableAttribute;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    [Table("_bg_Collection")]
    public class Collection : UserEntity
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string ColorAsHex { get; set; }

        [JsonIgnore]
        [NotMapped]
        [Ignore]
        public Xamarin.Forms.Color Color
        {
            // A null or empty hex gives Color.Default. Any other value is parsed by Color.FromHex.
            get => string.IsNullOrEmpty(this.ColorAsHex) ? Xamarin.Forms.Color.Default : Xamarin.Forms.Color.FromHex(this.ColorAsHex);
            // Writes the project's GetHexString form of the color back into ColorAsHex.
            set => this.ColorAsHex = value.GetHexString();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
