/*
 * Copies a session player list row back onto the stored session player, creating one when the
 * target is null. The same seven fields as the edit-form converter carry over one to one, and the
 * filled instance is returned.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class PlaySessionPlayerListToPlaySessionPlayerConverter : ToConverter<PlaySessionPlayerForList, PlaySessionPlayer>
    {
        public override PlaySessionPlayer Convert(PlaySessionPlayerForList source, PlaySessionPlayer target)
        {
            if (target == null)
            {
                target = new PlaySessionPlayer();
            }

            target.Id = source.Id;
            target.ColorName = source.ColorName;
            target.HasWon = source.HasWon;
            target.Notes = source.Notes;
            target.PlayerId = source.PlayerId;
            target.PlayerName = source.PlayerName;
            target.Score = source.Score;
            return target;
        }
    }
}
