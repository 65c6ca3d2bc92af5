/*
 * Builds a list of currency and language pairs from each specific culture the runtime reports,
 * sorted so EUR and USD come first, and answers currency and language lookups from it. The
 * constructor runs Load then Sort, so the lazily cached lists are always built from the sorted
 * Regions. Instance hands out one shared object, created on first access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Dradavex.MyBoardGameCollection
{
    public class CurrencyHelper
    {
        List<string> _currencies;
        private static CurrencyHelper _instance;
        public static CurrencyHelper Instance => _instance ?? (_instance = new CurrencyHelper());
        public List<RegionItem> Regions { get; private set; }
        public List<string> GetCurrencies()
        {
            // Distinct keeps first occurrences in Regions order, so the list starts with EUR then
            // USD, when present, and continues in ordinal code order.
            return _currencies ??
                (_currencies = Regions.Select(x => x.Currency).Distinct().ToList());
        }

        List<string> _languages;
        public List<string> GetLanguageTwoLetterCodes()
        {
            if (_languages == null)
            {
                _languages = Regions.Select(x => x.LanguageTwoLetterCode).Distinct().ToList();
                // Sorted ordinally by character value. The list is built once, and later calls
                // return the same instance.
                _languages.Sort(string.CompareOrdinal);
            }
            return _languages;
        }

        public string GetCurrencyForLanguageTwoLetterCode(string twoLetterLanguageCode)
        {
            // Takes the first region in sorted order whose language matches case-insensitively. A
            // language used in any EUR or USD region therefore resolves to that currency ahead of
            // the others. Returns null when nothing matches.
            return Regions?
                .FirstOrDefault(x => string.Equals(x.LanguageTwoLetterCode, twoLetterLanguageCode, StringComparison.OrdinalIgnoreCase))
                ?.Currency;
        }

        public CurrencyHelper()
        {
            Load();
            Sort();
        }

        void Load()
        {
            this.Regions = null;
            this.Regions = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(x =>
            {
                RegionInfo info = new RegionInfo(x.Name);
                return new RegionItem() { CurrencySymbol = info.CurrencySymbol, Currency = info.ISOCurrencySymbol, LanguageTwoLetterCode = x.TwoLetterISOLanguageName };
            }).ToList();

            // Clears the currency cache so that GetCurrencies rebuilds it from the new Regions.
            _currencies = null;
        }

        void Sort()
        {
            this.Regions.Sort((a, b) =>
            {
                var aIsPrimary = IsPrimaryCurrency(a.Currency);
                var bIsPrimary = IsPrimaryCurrency(b.Currency);

                if (aIsPrimary && !bIsPrimary) return -1;
                if (!aIsPrimary && bIsPrimary) return 1;

                // Two non-primary entries, or two primaries, fall through to ordinal code order,
                // so EUR sorts before USD.
                return string.CompareOrdinal(a.Currency, b.Currency);
            });
        }

        bool IsPrimaryCurrency(string currency)
        {
            if (string.Equals(currency, "usd", StringComparison.OrdinalIgnoreCase))
                return true;

            if (string.Equals(currency, "eur", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        public class RegionItem
        {
            public string Currency { get; set; }
            public string CurrencySymbol { get; set; }
            public string LanguageTwoLetterCode { get; set; }

            public override string ToString()
            {
                return Currency + " - " + LanguageTwoLetterCode;
            }
        }
    }
}
