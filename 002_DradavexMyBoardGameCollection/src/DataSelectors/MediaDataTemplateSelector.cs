/*
 * Chooses the item template for a media entry. A MediaForDetail whose Type is Video gets
 * VideoTemplate. Everything else, including null items and other object types, gets ImageTemplate.
 */
using System;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.DataSelectors
{
    public class MediaDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ImageTemplate { get; set; }
        public DataTemplate VideoTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if ((item as MediaForDetail)?.Type == MediaTypes.Video)
            {
                return VideoTemplate;
            }
            else
            {
                return ImageTemplate;
            }
        }
    }
}
