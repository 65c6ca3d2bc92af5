/*
 * Fills a session player list row from the stored session player, creating the row when none is
 * given. Id, player, colour, win flag, notes and score are copied one to one, and the row is
 * returned.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class PlaySessionPlayerToListConverter : ToConverter<PlaySessionPlayer, PlaySessionPlayerForList>
    {
        public override PlaySessionPlayerForList Convert(PlaySessionPlayer source, PlaySessionPlayerForList target)
        {
            if (target == null)
            {
                target = new PlaySessionPlayerForList();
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
