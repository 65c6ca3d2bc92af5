/*
 * A Grid used as a list row that draws a BoardGameForList each time its binding context changes:
 * image, name with an edition and year suffix, digital and favorite markers, player and playtime
 * text, an expansion icon, weight, score and tag labels. UpdateView also installs a callback on
 * the item, so later changes redraw the row on the main thread, but only while this cell still
 * shows that item. ParseTags turns tag strings into Tag objects and caches them in two static
 * dictionaries that every cell shares.
 */
using System;
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGames;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGameViewCell : Grid
    {
        public BoardGameViewCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null context clears nothing and is simply skipped. Any other context is cast
            // directly, so a context that is not a BoardGameForList throws InvalidCastException.
            if (BindingContext != null)
                UpdateView((BoardGameForList)BindingContext);
        }

        private void UpdateView(BoardGameForList item)
        {
            // The refresh hook is set on every bind, so the cell last bound to an item owns it, and
            // it redraws only while this cell still shows that item. It marshals to the main thread
            // because the data can change off it.
            item.UpdateView = () => Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                if (BindingContext == item)
                    UpdateView(item);
            });

            if (!string.IsNullOrEmpty(item.ImageUrl) && Uri.TryCreate(item.ImageUrl, UriKind.Absolute, out var uri))
                Image.Source = ImageSource.FromUri(uri);
            else
                Image.Source = null;

            Name.FormattedText.Spans[0].Text = item.Name;

            // The suffix is built from the edition and the year, with a positive year only.
            // Edition "Deluxe" with year 2017 gives " (Deluxe, 2017)", and year 2017 alone gives "
            // (2017)". With no edition and year 0 the text stays empty and the span is set to
            // null.
            var boardGameVersionText = item.Edition ?? "";
            var yearText = item.PublishedYear > 0 ? $"{item.PublishedYear}" : null;
            if (!string.IsNullOrEmpty(boardGameVersionText) && !string.IsNullOrEmpty(yearText))
                boardGameVersionText += ", ";
            boardGameVersionText += yearText;

            if (string.IsNullOrEmpty(boardGameVersionText))
                Name.FormattedText.Spans[1].Text = null;
            else
                Name.FormattedText.Spans[1].Text = $" ({boardGameVersionText})";

            IsCloud.IsVisible = item.IsDigital;
            IsFavorite.IsVisible = item.IsFavorite;

            PlayerInfo.Text = item.GetPlayerInfo();
            PlaytimeInfo.Text = item.GetPlaytimeInfo();

            if (item.IsExpansion)
            {
                ContainerIsExpansion.IsVisible = true;

                // The glyph depends on whether the expansion is placed directly below its base
                // game in the list.
                if (item.IsBelowParentInList)
                    ExpansionIcon.GlyphName = "\uF60D";
                else
                    ExpansionIcon.GlyphName = "\uF374";
            }
            else
            {
                ContainerIsExpansion.IsVisible = false;
            }


            // The weight is stored as an integer scaled by 1000. For example, 2500 shows as
            // "2.50".
            if (item.Weight_x1000 > 0)
            {
                Weight.IsVisible = true;
                Weight.FormattedText.Spans[0].Text = $"{(item.Weight_x1000 / 1000.0):0.00}";
                Weight.FormattedText.Spans[2].Text = item.GetWeightTextAsPlusses();
            }
            else
            {
                Weight.IsVisible = false;
            }

            // A score of zero or below hides the label instead of showing 0.
            if (item.ScoreInPercentage > 0)
            {
                Score.IsVisible = true;
                Score.FormattedText.Spans[0].Text = item.ScoreInPercentage + "";
            }
            else
            {
                Score.IsVisible = false;
            }

            // The cell is redrawn for each item it is bound to, so old tag labels must be removed
            // first or they would pile up. The batch calls group the label additions into one
            // layout update.
            TagContainer.Children.Clear();
            if (!string.IsNullOrEmpty(item.Tags))
            {
                TagContainer.BatchBegin();
                foreach (var tag in ParseTags(item.Tags))
                {
                    var label = new Label
                    {
                        LineBreakMode = LineBreakMode.TailTruncation,
                        MaxLines = 2,
                        Text = tag.Name,
                        FontSize = ResourceHelper.Get<double>("FontSizePico"),
                        TextColor = tag.TextColor,
                        BackgroundColor = tag.BackgroundColor,
                        Padding = new Thickness(4, 1),
                    };
                    TagContainer.Children.Add(label);
                }
                TagContainer.BatchCommit();
            }
        }

        /// <summary>
        /// Keyed by the whole tag string and by each single part. Entries are added here and never
        /// removed, so the caches grow with each distinct string seen by any cell.
        /// </summary>
        private static Dictionary<string, Tag[]> TagsStringToTagList = new Dictionary<string, Tag[]>();
        private static Dictionary<string, Tag> TagStringToTag = new Dictionary<string, Tag>();
        private Tag[] ParseTags(string tagsAsString)
        {
            if (TagsStringToTagList.TryGetValue(tagsAsString, out Tag[] result))
                return result;

            var parts = Helper.ConvertFromString(tagsAsString);

            result = new Tag[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                var part = parts[i];
                if (TagStringToTag.TryGetValue(part, out Tag tag))
                {
                    result[i] = tag;
                }
                else
                {
                    // A part is split on '¨' into name, text color and background color.
                    // "Coop¨FFFFFF¨008000" gives name Coop with text FFFFFF on background 008000,
                    // and a bare "Coop" falls back to "000000" text on "FFFFFF".
                    var subParts = part.Split('¨');
                    var newTag = new Tag
                    {
                        Name = subParts[0],
                        TextColorAsHex = subParts.Length > 1 ? subParts[1] : "000000",
                        BackgroundColorAsHex = subParts.Length > 2 ? subParts[2] : "FFFFFF",
                    };
                    result[i] = newTag;
                    // The same part text found in different tag strings reuses one Tag instance.
                    TagStringToTag.Add(part, newTag);
                }
            }

            // The first lookup missed, so Add does not find an existing key here.
            TagsStringToTagList.Add(tagsAsString, result);
            return result;
        }
    }
}
