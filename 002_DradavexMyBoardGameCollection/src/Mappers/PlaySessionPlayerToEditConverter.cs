/*
 * Fills a session player edit form from the stored session player, creating the form when none is
 * given. PlayerName is also written to SelectedPlayerName, so the form starts with the stored name
 * selected.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class PlaySessionPlayerToEditConverter : ToConverter<PlaySessionPlayer, PlaySessionPlayerForEdit>
    {
        public override PlaySessionPlayerForEdit Convert(PlaySessionPlayer source, PlaySessionPlayerForEdit target)
        {
            if (target == null)
            {
                target = new PlaySessionPlayerForEdit();
            }

            target.Id = source.Id;
            target.ColorName = source.ColorName;
            target.HasWon = source.HasWon;
            target.Notes = source.Notes;
            target.PlayerId = source.PlayerId;
            target.PlayerName = source.PlayerName;
            target.SelectedPlayerName = source.PlayerName;
            target.Score = source.Score;
            return target;
        }
    }
}
