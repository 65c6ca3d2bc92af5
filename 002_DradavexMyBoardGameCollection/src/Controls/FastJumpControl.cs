/*
 * A vertical jump strip for a list of board games. It shows '#' and the letters A to Z, emphasises
 * those that begin at least one item, and raises ScrollListToIndexEvent with the first matching
 * index when one is tapped. BuildView recomputes the letters whenever Items changes. After an
 * EventAggregator is assigned, RegisterEvents also rebuilds them on a "REFRESH" message from
 * BoardGameListViewModel and on board-game saved or deleted events. An item's letter is the first
 * character of NameToSortOn, or of Name when that is blank, with digits folded into '#'. On UWP
 * the strip is hidden instead.
 */
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGames;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class FastJumpControl : Grid
    {
        /// <summary>
        /// Raised with a zero-based index into Items. OnLetterClicked never raises it with -1.
        /// </summary>
        public event EventHandler<int> ScrollListToIndexEvent;

        #region Bindable Properties

        #region EventAggregator property
        public static readonly BindableProperty EventAggregatorProperty = BindableProperty.Create("EventAggregator",
                                                                typeof(IEventAggregator),
                                                                typeof(FastJumpControl),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleEventAggregatorChanged);
        /// <summary>
        /// Subscriptions are made here, so the refresh and save/delete rebuilds only happen once an
        /// EventAggregator has been bound.
        /// </summary>
        private static void HandleEventAggregatorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (FastJumpControl)bindable;
            control.EventAggregator = (IEventAggregator)newvalue;
            control.RegisterEvents();

            control.OnPropertyChanged("EventAggregator");
        }

        public IEventAggregator EventAggregator
        {
            get
            {
                return (IEventAggregator)GetValue(EventAggregatorProperty);
            }

            set
            {
                SetValue(EventAggregatorProperty, value);
            }
        }
        #endregion

        #region Items property
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create("Items",
                                                                typeof(IList<BoardGameForList>),
                                                                typeof(FastJumpControl),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleItemsChanged);
        /// <summary>
        /// Rebuilds the strip each time a list is bound. Changes inside the same list are picked up
        /// only through the refresh and saved/deleted subscriptions.
        /// </summary>
        private static void HandleItemsChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (FastJumpControl)bindable;
            control.Items = newvalue as IList<BoardGameForList>;
            control.BuildView();
            
        }

        public IList<BoardGameForList> Items
        {
            get
            {
                return (IList<BoardGameForList>)GetValue(ItemsProperty);
            }

            set
            {
                SetValue(ItemsProperty, value);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// First characters found in Items. BuildView replaces it, and FindIndexForLetter reads it
        /// to reject letters that have no items.
        /// </summary>
        private HashSet<char> _characterHash = new HashSet<char>();

        public FastJumpControl()
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand;
            BackgroundColor = Color.LightGray;
            RowSpacing = 0;
            // 27 equal rows: row 0 holds '#' and rows 1 to 26 hold A to Z.
            for (int i = 0; i < 27; i++)
            {
                RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            }
        }

        private void RegisterEvents()
        {
            if (Device.RuntimePlatform == "UWP")
            {
                IsVisible = false;
                return;
            }
            // Each of these notifications rebuilds the strip, so the emphasised letters follow the
            // collection.
            MessagingCenter.Subscribe<BoardGameListViewModel>(this, "REFRESH", (sender) =>
            {
                BuildView();
            });
            EventAggregator?.GetEvent<BoardGameSavedEvent>().Subscribe((x) =>
            {
                BuildView();
            });
            EventAggregator?.GetEvent<BoardGameDeletedEvent>().Subscribe((x) =>
            {
                BuildView();
            });
        }

        private void BuildView()
        {
            if(Device.RuntimePlatform == "UWP")
            {
                // The visibility change is queued to the main thread, the same way as the rebuild
                // below.
                Device.BeginInvokeOnMainThread(() =>
                {
                    IsVisible = false;
                });
                return;
            }

            if (Items == null || Items.Count == 0)
            {
                return;
            }
            Helper.LogDebug("FastJumpControl.Initialize START.");
            // The stopwatch starts before the work is queued, so the logged time includes the wait
            // for the main thread.
            var sw = Stopwatch.StartNew();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    _characterHash.Clear();
                    Children.Clear();

                    // Items is read when the queued action runs, not when BuildView was called.
                    // Characters with no label, such as ' ' from an empty name, can end up in the
                    // set but are never shown.
                    _characterHash = Items
                                        .Select(x => !string.IsNullOrWhiteSpace(x.NameToSortOn) ? GetChar(x.NameToSortOn) : GetChar(x.Name))
                                        .Distinct()
                                        .ToHash(x => x);

                    // Batching keeps layout from being redone after each of the 27 label
                    // additions.
                    BatchBegin();
                    // No position is given, so '#' lands in row 0, column 0.
                    Children.Add(CreateLabel('#', _characterHash.Contains('#')));

                    int currentRow = 1;
                    for (char c = 'A'; c <= 'Z'; c++)
                    {
                        Children.Add(CreateLabel(c, _characterHash.Contains(c)), 0, currentRow);
                        currentRow++;
                    }
                    BatchCommit();
                }
                finally
                {
                    Helper.LogDebug($"FastJumpControl.Initialize took {sw.ElapsedMilliseconds} ms.");
                }

            });
        }

        /// <summary>
        /// Maps a name to its jump character: the first character upper-cased, with '0'..'9' turned
        /// into '#'. An empty string gives ' '. For example, "7th" gives '#' and "azul" gives 'A'.
        /// </summary>
        private char GetChar(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return ' ';
            }
            else
            {
                char c = s.ToUpperInvariant()[0];
                if ('0' <= c && c <= '9')
                {
                    return '#';
                }
                return c;
            }
        }

        /// <summary>
        /// Letters found in Items get the primary colour, bold, and the small font on phones or the
        /// medium font elsewhere. Absent letters are white in the micro font but can still be
        /// tapped. HeightRequest is twice the small or medium size for every label, so all labels
        /// ask for the same height.
        /// </summary>
        private Label CreateLabel(char c, bool contains)
        {
            return new Label
            {
                Text = c.ToString(),
                GestureRecognizers = { new TapGestureRecognizer { Command = new DelegateCommand(() =>OnLetterClicked(c)) } },
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,

                TextColor = contains ? ResourceHelper.Get<Color>("PrimaryColor") : Color.White,
                FontAttributes = contains ? FontAttributes.Bold : FontAttributes.None,
                FontSize = contains ? ResourceHelper.Get<double>(Device.Idiom == TargetIdiom.Phone? "FontSizeSmall" : "FontSizeMedium") : ResourceHelper.Get<double>("FontSizeMicro"),
                HeightRequest = 2 * ResourceHelper.Get<double>(Device.Idiom == TargetIdiom.Phone? "FontSizeSmall" : "FontSizeMedium"),
            };
        }

        /// <summary>
        /// '#' always scrolls to index 0 without searching. A letter scrolls to its first item, and
        /// a -1 result raises nothing.
        /// </summary>
        private void OnLetterClicked(char c)
        {
            int index = 0;
            if (c != '#')
            {
                index = FindIndexForLetter(c);
            }
            
            if (index >= 0)
            {
                OnScrollListToIndexEvent(index);
            }

        }

        /// <summary>
        /// Linear search for the first item whose sort name, or Name when the sort name is blank,
        /// starts with c after upper-casing. Returns -1 for a null or empty list or for a letter
        /// not in _characterHash.
        /// </summary>
        int FindIndexForLetter(char c)
        {
            if (Items == null || Items.Count == 0)
            {
                return -1;
            }
            if (!_characterHash.Contains(c))
            {
                return -1;
            }
            for (int i = 0; i < Items.Count; ++i)
            {
                var item = Items[i];

                if (!string.IsNullOrWhiteSpace(item.NameToSortOn))
                {
                    if (Equals(item.NameToSortOn.ToUpperInvariant()[0], c))
                    {
                        return i;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.Name))
                {
                    if (Equals(item.Name.ToUpperInvariant()[0], c))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }


        /// <summary>
        /// Raises ScrollListToIndexEvent with this control as sender. Nothing happens when there
        /// are no subscribers.
        /// </summary>
        protected virtual void OnScrollListToIndexEvent(int index)
        {
            ScrollListToIndexEvent?.Invoke(this, index);
        }
    }
}
