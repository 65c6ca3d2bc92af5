/*
 * XAML markup extensions that look up the Text key through Helper.GetTranslationText and turn each
 * literal backslash-n pair into Environment.NewLine. Each variant then optionally lowercases,
 * uppercases, title-cases or left-pads the result. A missing translation yields null from every
 * variant except the padded one.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return Helper.GetTranslationText(Text)?.Replace(@"\n", Environment.NewLine);
        }
    }

    [ContentProperty("Text")]
    public class TranslateLowerExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return Helper.GetTranslationText(Text)?.Replace(@"\n", Environment.NewLine)?.ToLowerInvariant();
        }
    }

    [ContentProperty("Text")]
    public class TranslatePadLeftExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // The space is joined outside the null-conditional chain, so a missing translation
            // gives " " rather than null.
            return " " + Helper.GetTranslationText(Text)?.Replace(@"\n", Environment.NewLine);
        }
    }

    [ContentProperty("Text")]
    public class TranslatePascalExtension : IMarkupExtension
    {
        /// <summary>
        /// Must Accept a Text Parameter
        /// </summary>
        public string Text { get; set; }

        public string ToTitleCase(string title)
        {
            // Does the same lowercase-then-title-case step as ProvideValue, but uses the
            // culture-sensitive ToLower, and a null title throws.
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(title.ToLower());
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var result = Helper.GetTranslationText(Text)?.Replace(@"\n", Environment.NewLine);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }

            // Lowercasing first matters because TextInfo.ToTitleCase leaves words that are all in
            // capitals unchanged. With it, "BOARD GAMES" becomes "Board Games" under the current
            // culture.
            result = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(result.ToLowerInvariant());

            return result;
        }
    }

    [ContentProperty("Text")]
    public class TranslateUpperExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return Helper.GetTranslationText(Text)?.Replace(@"\n", Environment.NewLine)?.ToUpperInvariant();
        }
    }
}
