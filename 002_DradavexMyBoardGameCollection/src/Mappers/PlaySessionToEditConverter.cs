/*
 * Fills the play session edit form from a stored play session, creating the form when none is
 * given. It reverses the field renames of the edit-to-session converter, so PlayedGameId goes to
 * BoardGameId and TimePlayedInMinutes goes to MinutesPlayed. The play date is copied as stored.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class PlaySessionToEditConverter : ToConverter<PlaySession, PlaySessionForEdit>
    {
        public override PlaySessionForEdit Convert(PlaySession source, PlaySessionForEdit target)
        {
            if (target == null)
            {
                target = new PlaySessionForEdit();
            }
            target.Id = source.Id;
            target.BoardGameId = source.PlayedGameId;
            target.BoardGameName = source.PlayedGameTitle;
            target.HasFinished = source.HasFinishedGame;
            target.LocationId = source.LocationId;
            target.LocationName = source.LocationName;
            target.MinutesPlayed = source.TimePlayedInMinutes;
            target.Notes = source.Notes;
            target.PlayedOn = source.PlayedOn;
            target.NumberOfPlays = source.NumberOfPlays;
            return target;
        }
    }
}
