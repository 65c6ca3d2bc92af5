/*
 * Copies a play session edit form onto the stored play session, creating one when the target is
 * null. The form's field names differ from the model's: BoardGameId becomes PlayedGameId,
 * BoardGameName becomes PlayedGameTitle, HasFinished becomes HasFinishedGame, and MinutesPlayed
 * becomes TimePlayedInMinutes.
 */
using System;
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class PlaySessionEditToPlaySessionConverter : ToConverter<PlaySessionForEdit, PlaySession>
    {
        public override PlaySession Convert(PlaySessionForEdit source, PlaySession target)
        {
            if (target == null)
            {
                target = new PlaySession();
            }
            target.Id = source.Id;
            target.HasFinishedGame = source.HasFinished;
            target.LocationId = source.LocationId;
            target.LocationName = source.LocationName;
            target.Notes = source.Notes;
            target.PlayedGameId = source.BoardGameId;
            target.PlayedGameTitle = source.BoardGameName;
            // An empty play date becomes DateTime.MinValue, so the model never holds a missing
            // date.
            target.PlayedOn = source.PlayedOn.HasValue ? source.PlayedOn.Value : DateTime.MinValue;
            target.TimePlayedInMinutes = source.MinutesPlayed;
            target.NumberOfPlays = source.NumberOfPlays;
            return target;
        }
    }
}
