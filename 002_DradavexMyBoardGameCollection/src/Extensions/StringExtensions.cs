/*
 * Text helpers for building slugs, escaping URL parameters and capitalising the first letter.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class StringExtensions
    {
        public static string GenerateSlug(this string phrase)
        {
            // "My  New Game!" is lowercased, loses "!", collapses the double space, is cut to at
            // most 45 characters and ends as "my-new-game". Trimming after the cut drops a
            // trailing space before the spaces become hyphens.
            string convertedString = RemoveAccent(phrase).ToLower();

            // invalid chars              
            convertedString = Regex.Replace(convertedString, @"[^a-z0-9\s-]", "");

            // convert multiple spaces into one space   
            convertedString = Regex.Replace(convertedString, @"\s+", " ").Trim();

            // cut and trim 
            convertedString = convertedString.Substring(0, convertedString.Length <= 45 ? convertedString.Length : 45).Trim();

            convertedString = Regex.Replace(convertedString, @"\s", "-"); // hyphens   
            return convertedString;
        }

        public static string RemoveAccent(this string txt)
        {
            // Turns the text into bytes of the named Cyrillic encoding and reads those bytes back
            // as ASCII.
            byte[] bytes = Encoding.GetEncoding("Cyrillic").GetBytes(txt);
            return Encoding.ASCII.GetString(bytes);
        }


        public static string AsUrlParameter(this string urlParameter)
        {
            if (string.IsNullOrEmpty(urlParameter))
            {
                return "";
            }
            // "a b&c" escapes to "a%20b%26c" and then becomes "a+b%26c".
            urlParameter = Uri.EscapeDataString(urlParameter).Replace("%20", "+");
            return urlParameter;
        }

        public static string AsUrlParameterDouble(this string urlParameter)
        {
            if (string.IsNullOrEmpty(urlParameter))
            {
                return "";
            }

            // The second pass re-escapes the percent signs, so a space becomes "%20" and then
            // "%2520".
            return Uri.EscapeUriString(Uri.EscapeUriString(urlParameter));
        }

        public static string ToCamelCase(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            // Only the first character is uppercased, so "board game" becomes "Board game".
            s = char.ToUpperInvariant(s[0]) + s.Substring(1);

            return s;
        }
    }
}
