/*
 * Names a plain list of Image objects for the search result's images array.
 */
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects
{
    public class Images : List<Image>
    {
    }
}
