/*
 * Two flex layouts turn a sequence of MediaForDetail entries into pairs of an icon glyph and an
 * underlined label whose tap opens the entry's Url in a browser. Assigning MediaArray, directly or
 * through binding, rebuilds all children via LoadMedia. When the value is an ObservableCollection,
 * its CollectionChanged is hooked so later edits rebuild too. The property-changed callback
 * detaches the previous collection, and Dispose detaches the current one. UrlMediaLayout shows
 * every entry, while VideoMediaLayout shows only Video entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Prism.Commands;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using Xamarin.Forms;
namespace Dradavex.MyBoardGameCollection.Controls
{
   public class UrlMediaLayout : FlexLayout, IDisposable
   {
      #region  Bindable Properties
      /// <summary>
      /// Bindable so XAML bindings reach HandleMediaChanged; the default is null, which LoadMedia
      /// renders as no children.
      /// </summary>
      public static readonly BindableProperty MediaArrayProperty =
         BindableProperty.Create(nameof(MediaArray),
            typeof(IEnumerable<MediaForDetail>),
            typeof(UrlMediaLayout),
            default(IEnumerable<MediaForDetail>),
            propertyChanged: HandleMediaChanged);

      /// <summary>
      /// Unhooks the outgoing collection so its edits stop rebuilding this layout, then routes the
      /// new value through the MediaArray setter to hook and render it.
      /// </summary>
      private static void HandleMediaChanged(BindableObject bindable, object oldvalue, object newvalue)
      {
         if (oldvalue is ObservableCollection<MediaForDetail> old)
         {
            old.CollectionChanged -= (bindable as UrlMediaLayout).Items_CollectionChanged;
         }
         (bindable as UrlMediaLayout).MediaArray = newvalue as IEnumerable<MediaForDetail>;
      }

      #endregion

      #region Event Handling
      /// <summary>
      /// Any change kind, including add, remove or reset, discards and rebuilds every child from
      /// the whole sender collection rather than patching the affected items.
      /// </summary>
      private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         LoadMedia(sender as IEnumerable<MediaForDetail>);
      }

      /// <summary>
      /// Detaches only from the collection currently held; call it when the layout is discarded so
      /// the collection's event no longer references this layout.
      /// </summary>
      public void Dispose()
      {
         if (MediaArray is ObservableCollection<MediaForDetail> oc)
         {
            oc.CollectionChanged -= Items_CollectionChanged;
         }
      }

      #endregion

      /// <summary>
      /// Gets or sets the array of options to display
      /// </summary>
      public IEnumerable<MediaForDetail> MediaArray
      {
         get => (IEnumerable<MediaForDetail>)GetValue(MediaArrayProperty);
         set
         {
            SetValue(MediaArrayProperty, value);
            // Only an ObservableCollection raises change events; a plain array or list is rendered
            // once and later edits to it are not seen.
            if (value is ObservableCollection<MediaForDetail> oc)
            {
               oc.CollectionChanged += Items_CollectionChanged;
            }
            LoadMedia(value);
         }
      }

      /// <summary>
      /// Column direction with wrapping stacks children top to bottom and starts a new column when
      /// height runs out, all aligned to the start edge.
      /// </summary>
      public UrlMediaLayout()
      {

         Direction = FlexDirection.Column;
         Wrap = FlexWrap.Wrap;
         HorizontalOptions = LayoutOptions.CenterAndExpand;
         VerticalOptions = LayoutOptions.Center;
         AlignContent = FlexAlignContent.Start;
         AlignItems = FlexAlignItems.Start;
      }

      private void LoadMedia(IEnumerable<MediaForDetail> items)
      {
         // Clearing first makes every call a full rebuild, so repeated loads do not duplicate
         // entries.
         Children.Clear();

         // A null source yields an empty sequence, leaving the layout with no children instead of
         // throwing.
         var mediaCollection = items ?? new MediaForDetail[0];

         foreach (var media in mediaCollection)
         {
            // Each entry adds two children, glyph then label; entries of types Url, Video and
            // another type give six children, and the third glyph gets no GlyphName or GlyphColor.
            var glyph = new Glyph()
            {
               GlyphSize = ResourceHelper.Get<double>("FontSizeSmall"),
               Margin = new Thickness(0, 0, 4, 0),
               VerticalOptions = LayoutOptions.Center
            };
            if (media.Type == MediaTypes.Url)
            {
               glyph.GlyphName = "\uF337";
               glyph.GlyphColor = ResourceHelper.Get<Color>("PrimaryColor");
            }
            else if (media.Type == MediaTypes.Video)
            {
               glyph.GlyphName = "\uF40A";
               glyph.GlyphColor = Color.Red;
            }

            Children.Add(glyph);
            // The command captures this iteration's media, so each label opens its own Url;
            // margins leave 6 units between glyph and text and 8 before the next entry.
            Children.Add(new LabelEx
            {
               TextDecorations = TextDecorations.Underline,
               FontSize = ResourceHelper.Get<double>("FontSizeSmall"),
               Text = media.Name,
               TappedCommand = new DelegateCommand(async () => await Helper.OpenBrowser(media.Url)),
               Margin = new Thickness(2, 0, 8, 0),
            });
         }
      }
   }

   /// <summary>
   /// Same binding, hooking and disposal flow as UrlMediaLayout, but LoadMedia keeps only Video
   /// entries.
   /// </summary>
   public class VideoMediaLayout : FlexLayout, IDisposable
   {
      #region  Bindable Properties
      public static readonly BindableProperty MediaArrayProperty =
         BindableProperty.Create(nameof(MediaArray),
            typeof(IEnumerable<MediaForDetail>),
            typeof(VideoMediaLayout),
            default(IEnumerable<MediaForDetail>),
            propertyChanged: HandleMediaChanged);

      private static void HandleMediaChanged(BindableObject bindable, object oldvalue, object newvalue)
      {
         if (oldvalue is ObservableCollection<MediaForDetail> old)
         {
            old.CollectionChanged -= (bindable as VideoMediaLayout).Items_CollectionChanged;
         }
         (bindable as VideoMediaLayout).MediaArray = newvalue as IEnumerable<MediaForDetail>;
      }

      #endregion

      #region Event Handling
      private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         LoadMedia(sender as IEnumerable<MediaForDetail>);
      }

      public void Dispose()
      {
         if (MediaArray is ObservableCollection<MediaForDetail> oc)
         {
            oc.CollectionChanged -= Items_CollectionChanged;
         }
      }

      #endregion

      /// <summary>
      /// Gets or sets the array of options to display
      /// </summary>
      public IEnumerable<MediaForDetail> MediaArray
      {
         get => (IEnumerable<MediaForDetail>)GetValue(MediaArrayProperty);
         set
         {
            SetValue(MediaArrayProperty, value);
            if (value is ObservableCollection<MediaForDetail> oc)
            {
               oc.CollectionChanged += Items_CollectionChanged;
            }
            LoadMedia(value);
         }
      }

      public VideoMediaLayout()
      {

         Direction = FlexDirection.Column;
         Wrap = FlexWrap.Wrap;
         HorizontalOptions = LayoutOptions.CenterAndExpand;
         VerticalOptions = LayoutOptions.Center;
         AlignContent = FlexAlignContent.Start;
         AlignItems = FlexAlignItems.Start;
      }

      private void LoadMedia(IEnumerable<MediaForDetail> items)
      {
         Children.Clear();

         var mediaCollection = items ?? new MediaForDetail[0];

         foreach (var media in mediaCollection)
         {
            // Non-video entries add nothing; entries of types Url, Video and Video give four
            // children, two per video.
            if (media.Type == MediaTypes.Video)
            {
               Children.Add(new Glyph()
               {
                  GlyphName = "\uF40A",
                  GlyphColor = Color.Red,
                  GlyphSize = ResourceHelper.Get<double>("FontSizeSmall"),
                  Margin = new Thickness(0, 0, 4, 0),
                  VerticalOptions = LayoutOptions.Center
               });
               Children.Add(new LabelEx
               {
                  TextDecorations = TextDecorations.Underline,
                  FontSize = ResourceHelper.Get<double>("FontSizeSmall"),
                  Text = media.Name,
                  TappedCommand = new DelegateCommand(async () => await Helper.OpenBrowser(media.Url)),
                  Margin = new Thickness(2, 0, 8, 0),
               });
            }
         }
      }
   }
}
