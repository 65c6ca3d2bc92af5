/*
 * Converts a cloud video result into a list entry for the detail view. Its duration text is
 * reformatted from an ISO 8601 style period such as "PT1H5M30S" into "h:mm:ss". A new entry is
 * built on each call, and the target argument is not read.
 */
using System;
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class BoardGameVideoToListConverter : ToConverter<VideoResultItem, VideoForList>
    {
        public override VideoForList Convert(VideoResultItem source, VideoForList target)
        {
            return new VideoForList
            {
                Text = source.Title,
                Language = source.Language,
                Duration = GetDuration(source.Duration),
                VideoId = source.VideoId,
                ImageUrlThumb = source.VideoImageUrlThumb,
                ImageUrl = source.VideoImageUrl,
            };
        }

        private string GetDuration(string duration)
        {
            // A null or blank duration gives an empty string rather than "0:00:00".
            if (string.IsNullOrWhiteSpace(duration))
            {
                return "";
            }

            var hoursAsString = "";
            var minutesAsString = "";
            var secondsAsString = "";

            // Removing "PT" leaves only the number-and-unit pairs. For example, "PT4M13S" becomes
            // "4M13S".
            duration = duration.Replace("PT", "");

            var ind = duration.IndexOf("H", StringComparison.Ordinal);
            // The check is ind > 0, so a unit letter at position 0 is treated as absent. After
            // each unit is found, the text after its letter is kept, which leaves the next unit at
            // the front.
            if (ind > 0)
            {
                hoursAsString = duration.Substring(0, ind);
                if (duration.Length > ind + 1)
                {
                    duration = duration.Substring(ind + 1);
                }
                else
                {
                    duration = "";
                }
            }
            ind = duration.IndexOf("M", StringComparison.Ordinal);
            if (ind > 0)
            {
                minutesAsString = duration.Substring(0, ind);
                // Minutes and seconds are padded to two digits and hours are not. Tracing "4M13S":
                // minutes "4" become "04", the rest is "13S", seconds become "13", and the result
                // is "0:04:13".
                minutesAsString = minutesAsString.PadLeft(2, '0');

                if (duration.Length > ind + 1)
                {
                    duration = duration.Substring(ind + 1);
                }
                else
                {
                    duration = "";
                }
            }
            ind = duration.IndexOf("S", StringComparison.Ordinal);
            if (ind > 0)
            {
                secondsAsString = duration.Substring(0, ind);
                secondsAsString = secondsAsString.PadLeft(2, '0');
            }

            // Any part that was not found gets a zero default, so "PT1H" gives "1:00:00".
            if (string.IsNullOrEmpty(hoursAsString))
            {
                hoursAsString = "0";
            }

            if (string.IsNullOrEmpty(minutesAsString))
            {
                minutesAsString = "00";
            }

            if (string.IsNullOrEmpty(secondsAsString))
            {
                secondsAsString = "00";
            }

            return $"{hoursAsString}:{minutesAsString}:{secondsAsString}";
        }
    }
}
