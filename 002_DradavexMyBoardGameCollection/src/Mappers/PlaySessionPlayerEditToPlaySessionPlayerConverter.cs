/*
 * Copies a session player's edit form onto the stored session player, creating one when the target
 * is null. Id, player, colour, win flag, notes and score carry over one to one. The same instance
 * is returned.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class PlaySessionPlayerEditToPlaySessionPlayerConverter : ToConverter<PlaySessionPlayerForEdit, PlaySessionPlayer>
    {
        public override PlaySessionPlayer Convert(PlaySessionPlayerForEdit source, PlaySessionPlayer target)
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
