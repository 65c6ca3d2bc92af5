/*
 * Builds eBay search links for a query and picks the regional site from a language code. A static
 * table maps lowercase codes to a site id, host and display label. Get looks up a code, and
 * BuildUrl falls back to the "en" entry when the lookup fails, then fills the template with the
 * encoded query, site id and host. GetLanguages and GetEbayItemByLanguageText let a UI list the
 * labels and turn a chosen label back into its entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xamarin.Essentials;

namespace Dradavex.MyBoardGameCollection
{
    /// <summary>
    /// Helper class to integrate affiliate links for eBay
    /// </summary>
    public class Ebay
    {
        /// <summary>
        /// One regional eBay site: its numeric site id, host name, table key and the label shown to
        /// users.
        /// </summary>
        public class EbayItem
        {
            public int SiteId { get; set; }
            public string SiteExtension { get; set; }
            public string LanguageCode { get; set; }
            public string LanguageText { get; set; }

            public EbayItem(int siteId, string extension, string languageCode, string language)
            {
                SiteId = siteId;
                SiteExtension = extension;
                LanguageCode = languageCode;
                LanguageText = language;
            }

            /// <summary>
            /// Returning the label means that a picker or list converting items to text shows the
            /// region name.
            /// </summary>
            public override string ToString()
            {
                return LanguageText;
            }
        }

        /// <summary>
        /// Each key is lowercase and equals its item's LanguageCode. Some keys share a site: "en"
        /// and "en-us" both use site 0, and the three Swiss entries all use site 193 with different
        /// labels.
        /// </summary>
        private static Dictionary<string, EbayItem> EbayItems = new Dictionary<string, EbayItem>
        {
            { "en", new EbayItem(0, "www.ebay.com", "en", "Default") },
            { "en-au", new EbayItem(15, "www.ebay.com.au", "en-au", "Australia") },
            { "fr-be", new EbayItem(23, "www.befr.ebay.be", "fr-be", "Belgique: Français") },
            { "nl-be", new EbayItem(123, "www.benl.ebay.be", "nl-be", "België: Nederlands") },
            { "en-ca", new EbayItem(2, "www.ebay.ca", "en-ca", "Canada: English") },
            { "fr-ca", new EbayItem(210, "www.cafr.ebay.ca", "fr-ca", "Canada: Français") },
            { "de", new EbayItem(77, "www.ebay.de", "de", "Deutschland") },
            { "es", new EbayItem(186, "www.ebay.es", "es", "España") },
            { "fr", new EbayItem(71, "www.ebay.fr", "fr", "France") },
            { "en-ie", new EbayItem(205, "www.ebay.ie", "en-ie", "Ireland") },
            { "it", new EbayItem(101, "www.ebay.it", "it", "Italia") },
            { "ms", new EbayItem(207, "www.ebay.com.my", "ms", "Malaysia") },
            { "nl", new EbayItem(146, "www.ebay.nl", "nl", "Nederland") },
            { "de-at", new EbayItem(16, "www.ebay.at", "de-at", "Österreich") },
            { "pl", new EbayItem(212, "www.ebay.pl", "pl", "Polska") },
            { "de-ch", new EbayItem(193, "www.ebay.ch", "de-ch", "Schweiz: Deutsch") },
            { "fr-ch", new EbayItem(193, "www.ebay.ch", "fr-ch", "Suisse: Français") },
            { "it-ch", new EbayItem(193, "www.ebay.ch", "it-ch", "Svizzera: Italiana") },
            { "en-gb", new EbayItem(3, "www.ebay.co.uk", "en-gb", "United Kingdom") },
            { "en-us", new EbayItem(0, "www.ebay.com", "en-us", "United States") },                        
            { "zh-hk", new EbayItem(201, "www.ebay.com.hk", "zh-hk", "香港") }
        };

        private const string UrlTemplate = "https://{2}/sch/i.html?_nkw={0}&_sacat=233&mkcid=1&mkrid=707-53477-19255-0&siteid={1}&campid=YOUR_CAMPAIGN_ID&customid={2}&toolid=10001&mkevt=1";

        /// <summary>
        /// Returns only the labels. GetEbayItemByLanguageText turns a label back into its entry.
        /// </summary>
        public static string[] GetLanguages()
        {
            return EbayItems.Values.Select(x => x.LanguageText).ToArray();
        }

        public static EbayItem GetEbayItemByLanguageText(string languageText)
        {
            // Label matching ignores case, and an unknown label returns null.
            return EbayItems.Values.FirstOrDefault(x => String.Equals(x.LanguageText, languageText, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A null, empty or unknown code returns null. The input is lowercased before the lookup,
        /// so "EN-GB" finds the "en-gb" entry.
        /// </summary>
        public static EbayItem Get(string language)
        {
            if (String.IsNullOrEmpty(language))
            {
                return null;
            }
            EbayItem ret;
            if (EbayItems.TryGetValue(language.ToLowerInvariant(), out ret))
            {
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Never returns a null entry for an unknown code. For example, "pt" finds nothing and
        /// falls back to "en" (site 0), while "DE" becomes "de" and gives site 77 on the German
        /// host.
        /// </summary>
        public static string BuildUrl(string query, string languageCode)
        {
            EbayItem ei = Ebay.Get(languageCode);
            if (ei == null)
            {
                ei = EbayItems["en"];
            }
            return BuildUrl(query, ei.SiteId, ei.SiteExtension);
        }

        public static string BuildUrl(string query, int siteId, string siteBase)
        {
            // The query is URL-encoded first, so "Ticket to Ride" becomes "Ticket+to+Ride". The
            // template takes the encoded query as {0}, the site id as {1} and the host as {2}.
            string encoded = WebUtility.UrlEncode(query);
            return String.Format(UrlTemplate, encoded, siteId, siteBase);
        }
    }
}
