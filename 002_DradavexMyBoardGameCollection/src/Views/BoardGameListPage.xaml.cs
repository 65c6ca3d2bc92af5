/*
 * Builds the board game list page's toolbar and keeps the list's scroll position in step with an
 * alphabet jump control. When the page appears with a BoardGameListViewModel as its binding
 * context, it adds toolbar items wired to that view model's commands; which items appear, and
 * whether `fab` shows, depends on the runtime platform. The list's Scrolled event records the
 * first visible index, and the alphabet handler reads it to choose between an animated and an
 * instant scroll.
 */
using System;
using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class BoardGameListPage : BaseContentPage
    {
        /// <summary>
        /// Written by the Scrolled handler and read by the alphabet jump handler; it stays 0 until
        /// the list first scrolls.
        /// </summary>
        private int _currentFirstVisibleItemIndex;

        public BoardGameListPage()
        {
            try
            {
                InitializeComponent();
            }
            catch ( Exception e )
            {
                // The bare throw rethrows the same exception after logging, so a XAML load failure
                // still stops page construction.
                Helper.LogDebug( e );
                throw;
            }

            // Appearing can fire each time the page is shown, so the item count check keeps the
            // toolbar items from being added twice; if the view model is not bound yet, nothing is
            // added and a later appearance tries again.
            this.Appearing += ( sender, e ) =>
                              {
                                  if ( this.BindingContext is BoardGameListViewModel vm )
                                  {
                                      if ( this.ToolbarItems.Count == 0 )
                                      {
                                          this.ToolbarItems.Add( new GlyphToolbarItem( AppResources.Random?.ToUpperInvariant(),
                                                                                       "\uF76D",
                                                                                       vm.PickRandomCommand ) );
                                          this.ToolbarItems.Add( new GlyphToolbarItem( AppResources.Export?.ToUpperInvariant(),
                                                                                       "\uF207",
                                                                                       vm.ExportCommand ) );
                                          this.ToolbarItems.Add( new GlyphToolbarItem( AppResources.Share?.ToUpperInvariant(),
                                                                                       "\uF497",
                                                                                       vm.ShareCommand ) );

                                          // Android gets only Random, Export and Share plus a
                                          // visible `fab`; iOS adds an Add item and hides `fab`;
                                          // any other platform also gets Refresh before Add.
                                          if ( Device.RuntimePlatform != Device.Android )
                                          {
                                              if ( Device.RuntimePlatform != Device.iOS )
                                              {
                                                  this.ToolbarItems.Add( new GlyphToolbarItem( AppResources.Refresh?.ToUpperInvariant(),
                                                                                               "\uF450",
                                                                                               vm.RefreshCommand ) );
                                              }

                                              this.ToolbarItems.Add( new GlyphToolbarItem( AppResources.Add?.ToUpperInvariant(),
                                                                                           "\uF415",
                                                                                           vm.AddCommand ) );

                                              this.fab.IsVisible = false;
                                          }
                                          else
                                          {
                                              this.fab.IsVisible = true;
                                          }
                                      }
                                  }
                              };

            // Only the first visible index is kept; the jump handler compares it against its
            // target to choose the scroll mode.
            this.collectionView.Scrolled += ( sender, e ) =>
                                            {
                                                this._currentFirstVisibleItemIndex = e.FirstVisibleItemIndex;
                                            };
        }

        private void AlphabetControl_OnScrollListToIndexEvent( object sender, int index )
        {
            if ( this.BindingContext is BoardGameListViewModel viewModel )
            {
                if ( viewModel.CanFastJump() )
                {
                    // Long jumps skip the animation: from index 10, a jump to 100 differs by 90
                    // and is instant, while a jump to 50 differs by 40 and is animated. The -1
                    // group index scrolls by item index alone.
                    if ( Math.Abs( this._currentFirstVisibleItemIndex - index ) > 75 )
                        this.collectionView.ScrollTo( index,
                                                      -1,
                                                      ScrollToPosition.Start,
                                                      false );
                    else
                        this.collectionView.ScrollTo( index,
                                                      -1,
                                                      ScrollToPosition.Start );
                }
            }
        }

        private void SearchEntry_OnTextChanged( object sender, TextChangedEventArgs e )
        {
            // search is done via the binding - FilterName property
        }

        /// <summary>
        /// Hands the base page the AdContent layout so it can place ad content there.
        /// </summary>
        public override StackLayout AdLayout => AdContent;
    }
}
