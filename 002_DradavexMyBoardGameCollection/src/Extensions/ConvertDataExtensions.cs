/*
 * Turns the numbers on a BoardGameForList into short display strings: a play-time range, a
 * player-count and age line, and a one-to-five star weight rating. The image URL is passed through
 * Helper.UpdateImageUrl. Each method reads only the item it extends and keeps no state.
 */
using System.Linq;
using System.Text;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGames;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class ConvertDataExtensions
    {
        public static string GetImageUrlSmall(this BoardGameForList item)
        {
            return Helper.UpdateImageUrl(item.ImageUrl);
        }

        public static string GetPlaytimeInfo(this BoardGameForList item)
        {
            // A range is shown only when both ends are positive and differ: 30 and 60 give
            // "30-60'", while 45 and 45 fall through to "45'". When neither end is positive the
            // result is null, not an empty string.
            if (item.AveragePlayTimeInMinutesLow > 0 && item.AveragePlayTimeInMinutesHigh > 0 && item.AveragePlayTimeInMinutesLow != item.AveragePlayTimeInMinutesHigh)
            {
                return $"{item.AveragePlayTimeInMinutesLow}-{item.AveragePlayTimeInMinutesHigh}'";
            }
            else if (item.AveragePlayTimeInMinutesLow > 0)
            {
                return $"{item.AveragePlayTimeInMinutesLow}'";
            }
            else if (item.AveragePlayTimeInMinutesHigh > 0)
            {
                return $"{item.AveragePlayTimeInMinutesHigh}'";
            }
            return null;
        }

        public static string GetPlayerInfo(this BoardGameForList item)
        {
            var strPlayerInfo = new StringBuilder();
            // Unlike play time, equal ends still print as a range, so 3 and 3 give "3-3 " plus the
            // lowercased Players text. A single known bound uses the singular resource only when
            // it is 1.
            if (item.NumberOfPlayersMinimum > 0 && item.NumberOfPlayersMaximum > 0)
            {
                strPlayerInfo.Append($"{item.NumberOfPlayersMinimum}-{item.NumberOfPlayersMaximum} " + AppResources.Players.ToLowerInvariant());
            }
            else if (item.NumberOfPlayersMinimum > 0)
            {
                strPlayerInfo.Append($"{item.NumberOfPlayersMinimum}");
                strPlayerInfo.Append(" " + (item.NumberOfPlayersMinimum == 1 ? AppResources.Player.ToLowerInvariant() : AppResources.Players.ToLowerInvariant()));
            }
            else if (item.NumberOfPlayersMaximum > 0)
            {
                strPlayerInfo.Append($"{item.NumberOfPlayersMaximum}");
                strPlayerInfo.Append(" " + (item.NumberOfPlayersMaximum == 1 ? AppResources.Player.ToLowerInvariant() : AppResources.Players.ToLowerInvariant()));
            }

            if (item.MinimumAge > 0)
            {
                // The comma goes in only after a player part, so 2 to 4 players at age 10 give
                // "2-4 players, 10+" and an age alone gives "10+". With nothing known the result
                // is an empty string.
                if (strPlayerInfo.Length > 0)
                {
                    strPlayerInfo.Append(", ");
                }
                strPlayerInfo.Append($"{item.MinimumAge}+");
            }

            return strPlayerInfo.ToString();
        }

        public static string GetWeightTextAsPlusses(this BoardGameForList item)
        {
            // Weight is stored times 1000, so 2000 means 2.0 and yields "**". Each bound is
            // exclusive, so exactly 4500 already gets five stars.
            if (item.Weight_x1000 < 1500)
            {
                return "*";
            }
            else if (item.Weight_x1000 < 2400)
            {
                return "**";
            }
            else if (item.Weight_x1000 < 3350)
            {
                return "***";
            }
            else if (item.Weight_x1000 < 4500)
            {
                return "****";
            }
            else
            {
                return "*****";
            }
        }
    }
}
