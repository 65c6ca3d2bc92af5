/*
 * Defines the fixed list of user-interface languages and looks them up case-insensitively by
 * two-letter code or by full culture code. Each lookup falls back to English:
 * GetLanguageByTwoLetterCode retries with "en", and GetLanguageByCode first tries the two-letter
 * name of the current thread's UI culture. The list is built in the static constructor, so it is
 * ready before any lookup runs. ToString returns the language's display name, so the objects can
 * be bound directly to a picker.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Dradavex.MyBoardGameCollection.Objects
{
    public class Language
    {
        /// <summary>
        /// Public and replaceable. Both lookups end by recursing on "en", so the list must keep an
        /// entry with that two-letter code.
        /// </summary>
        public static List<Language> UiLanguages;

        public static Language GetLanguageByTwoLetterCode(string twoLetterLanguageCode)
        {
            return UiLanguages.FirstOrDefault(x => string.Equals(x.TwoLetterCode, twoLetterLanguageCode, StringComparison.OrdinalIgnoreCase)) ?? GetLanguageByTwoLetterCode("en");
        }

        public static Language GetLanguageByCode(string languageCode)
        {
            // Example: "EN-US" matches "en-us" because the comparison ignores case. "de-AT"
            // matches no code, so it falls back to the current UI culture's language, for example
            // French for "fr", and English when that is not listed either.
            return UiLanguages.FirstOrDefault(x => string.Equals(x.Code, languageCode, StringComparison.OrdinalIgnoreCase)) ?? GetLanguageByTwoLetterCode(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)?? GetLanguageByTwoLetterCode("en");
        }

        public string TwoLetterCode { get; set; }
        public string Code { get; set; }
        public string Text { get; set; }

        static Language()
        {
            UiLanguages = new List<Language>()
            {
                new Language(){TwoLetterCode="de", Code = "de-DE", Text = "Deutsch" },
                new Language(){TwoLetterCode="en", Code = "en-us", Text = "English" },
                new Language(){TwoLetterCode="es", Code = "es-ES", Text = "Español" },
                new Language(){TwoLetterCode="fr", Code = "fr-FR", Text = "Français" },
                new Language(){TwoLetterCode="it", Code = "it-IT", Text = "Italiano" },
                new Language(){TwoLetterCode="nl", Code = "nl-BE", Text = "Nederlands" },
                new Language(){TwoLetterCode="pl", Code = "pl-PL", Text = "Polskie" },
                new Language(){TwoLetterCode="pt", Code = "pt-PT", Text = "Português" },
                new Language(){TwoLetterCode="tr", Code = "tr-TR", Text = "Türk" },
                new Language(){TwoLetterCode="ko", Code = "ko-KO", Text = "한국어" },
                new Language(){TwoLetterCode="zh", Code = "zh-CN", Text = "中国人" },
            };
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
