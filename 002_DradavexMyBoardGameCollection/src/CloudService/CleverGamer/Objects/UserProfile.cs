/*
 * Holds the user's profile as returned by the portal: id, username, share link and the user's
 * collections.
 */
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects
{
    public class UserProfile
    {
        public string UserId { get; set; }
        public string Username { get; set; }
        public string ShareUrl { get; set; }
        public List<CollectionForProfile> Collections { get; set; }
    }
}
