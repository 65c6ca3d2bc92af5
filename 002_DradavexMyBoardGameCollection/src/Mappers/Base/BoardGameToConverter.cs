/*
 * Builds short display strings for a board game for subclasses that convert a game into another
 * type. One method renders the play-time range with a trailing apostrophe, and the other joins the
 * player-count range and the minimum age. Each reads only the game's numeric fields, and values of
 * zero or less count as unknown.
 */
using System.Text;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;

namespace Dradavex.MyBoardGameCollection.Mappers.Base
{
    public abstract class BoardGameToConverter<T> : ToConverter<BoardGame, T>
    {
        protected string GetPlaytimeInfo(BoardGame source)
        {
            // Shows a range only when both bounds are positive and differ. For example, 30 and 60
            // give "30-60'", while 45 and 45 fall through to the single-value branch and give
            // "45'".
            if (source.AveragePlayTimeInMinutesLow > 0 && source.AveragePlayTimeInMinutesHigh > 0 && source.AveragePlayTimeInMinutesLow != source.AveragePlayTimeInMinutesHigh)
            {
                return $"{source.AveragePlayTimeInMinutesLow}-{source.AveragePlayTimeInMinutesHigh}'";
            }
            if (source.AveragePlayTimeInMinutesLow > 0)
            {
                return $"{source.AveragePlayTimeInMinutesLow}'";
            }
            if (source.AveragePlayTimeInMinutesHigh > 0)
            {
                return $"{source.AveragePlayTimeInMinutesHigh}'";
            }

            // With no positive bound the result is null, not an empty string, so callers must
            // handle null.
            return null;
        }

        protected string GetPlayerInfo(BoardGame source)
        {
            var builder = new StringBuilder();
            // With both bounds, the plural "players" word is always used. For example, min 2, max
            // 4 and age 10 give "2-4 players, 10+" once the age part is added.
            if (source.NumberOfPlayersMinimum > 0 && source.NumberOfPlayersMaximum > 0)
            {
                builder.Append(
                    $"{source.NumberOfPlayersMinimum}-{source.NumberOfPlayersMaximum} {AppResources.Players.ToLowerInvariant()}");
            }
            else if (source.NumberOfPlayersMinimum > 0)
            {
                builder.Append($"{source.NumberOfPlayersMinimum}");
                // A single known count of 1 takes the singular word, as in "1 player". Any other
                // count takes the plural.
                builder.Append(" " + (source.NumberOfPlayersMinimum == 1
                                          ? AppResources.Player.ToLowerInvariant()
                                          : AppResources.Players.ToLowerInvariant()));
            }
            else if (source.NumberOfPlayersMaximum > 0)
            {
                builder.Append($"{source.NumberOfPlayersMaximum}");
                builder.Append(" " + (source.NumberOfPlayersMaximum == 1
                                          ? AppResources.Player.ToLowerInvariant()
                                          : AppResources.Players.ToLowerInvariant()));
            }

            if (source.MinimumAge > 0)
            {
                // The separator is added only when a player part exists, so age alone gives just
                // "10+".
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }
                builder.Append($"{source.MinimumAge}+");
            }

            // When no field is positive this returns an empty string, unlike the play-time method.
            return builder.ToString();
        }
    }
}
