/*
 * Edits a single Collection: the name is required, saving and deleting go through the repository
 * along with this collection's saved or deleted event type, and the screen shows how many board
 * games belong to it. Board games are assigned in a multi-select popup. SelectBoardGames loads
 * every game and records which ones are already in this collection. When navigation comes back
 * with a "boardgames" parameter, the chosen games are compared with that record. Added games get
 * this collection's Id, removed ones get a null CollectionId, and the change is committed.
 * SelectBoardGames has to run before the results come back, because the comparison uses the lists
 * it fills.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.Extended;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using System.Linq;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.Extensions;
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class CollectionEditViewModel : EditViewModel<Collection>
    {
        /// <summary>
        /// Every board game, with its current collection name. SelectBoardGames fills it and the
        /// selection callback reads it, so it is null until the popup has been opened once.
        /// </summary>
        private List<BoardGameBasic> _allBoardGames;

        /// <summary>
        /// The games in this collection at the moment the popup opened. This is the baseline that
        /// the new selection is compared against.
        /// </summary>
        public BoardGameBasic[] BoardGames
        {
            get { return GetValue<BoardGameBasic[]>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The count, a space, then the lowercased BoardGames resource text.
        /// </summary>
        public string BoardGamesString
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public ICommand SelectBoardGamesCommand
            => GetCommand(SelectBoardGames);

        public CollectionEditViewModel(
            INavigationService navigationService,
            DataRepository dataRepository,
            IEventAggregator eventAggregator,
            IUserDialogs userDialogs)
            : base(navigationService, dataRepository, eventAggregator, userDialogs)
        {
        }

        private async Task UpdateBoardgamesString()
        {
			// Counts in storage rather than using the BoardGames array, so the text matches
			// committed data.
			int count = await this.DataRepository.GetCountAsync<BoardGame>(x => x.CollectionId == this.Item.Id);

            this.BoardGamesString = $"{count} {AppResources.BoardGames.ToLowerInvariant()}";
        }

        protected async override Task Load(string id)
        {
            // The base load has to finish first, because the count query reads Item.Id.
            await base.Load(id);
            await UpdateBoardgamesString();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // With no parameters there is no selection result to process.
            if (parameters == null || parameters.Count == 0)
            {
                return;
            }

            CheckForSelectedBoardGamesUpdated(parameters);
        }

        bool CheckForSelectedBoardGamesUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated<BoardGameBasic>(parameters, "boardgames",
            this._allBoardGames, (c) => c.Id, async (items) =>
            {
                // Both sides become Id hashes, which makes the membership checks cheap. For
                // example, original {A,B} and chosen {B,C} give toAdd [C] and toRemove [A].
                var originalBoardgamesHash = this.BoardGames.ToHash(x => x.Id);
                var newBoardgamesHash = items.ToHash(x => x.Id);

                var toAdd = new List<string>();
                var toRemove = new List<string>();

                foreach (var boardgame in items)
                    if (!originalBoardgamesHash.Contains(boardgame.Id))
                        toAdd.Add(boardgame.Id);

                foreach (var boardgame in this.BoardGames)
                    if (!newBoardgamesHash.Contains(boardgame.Id))
                        toRemove.Add(boardgame.Id);

                // The popup lists games from every collection, so adding a game can move it out of
                // another collection.
                if (toAdd.Count > 0)
                    await this.DataRepository.UpdateAsync<BoardGame>(x => toAdd.Contains(x.Id),
                        item => item.CollectionId = this.Item.Id, true);

                if (toRemove.Count > 0)
                    await this.DataRepository.UpdateAsync<BoardGame>(x => toRemove.Contains(x.Id),
                        item => item.CollectionId = null, true);

                // Only a real change is committed. After that the count is refreshed and
                // DatabaseRefreshEvent is published.
                if (toAdd.Count > 0 || toRemove.Count > 0)
                {
                    await this.DataRepository.Commit();
                    await UpdateBoardgamesString();
                    this.PublishEvent<DatabaseRefreshEvent>();
                }
            });
        }

        protected override string Validate(Collection item)
        {
            if (string.IsNullOrEmpty(item.Name))
                return string.Format(AppResources.IsRequired, AppResources.Name);

            return null;
        }

        protected override Task Save(Collection item)
        {
            return this.DataRepository.UpsertAsync<Collection, CollectionSavedEvent>(item);
        }

        protected override Task Delete(Collection item)
        {
            return this.DataRepository.DeleteAsync<Collection, CollectionDeletedEvent>(this.Item);
        }

        #region Navigate

        /// <summary>
        /// async void because it is the handler behind SelectBoardGamesCommand.
        /// </summary>
        async void SelectBoardGames()
        {
            this._allBoardGames = await this.DataRepository.GetBoardGameNamesWithCollectionName();

            this.BoardGames = this._allBoardGames.Where(x => x.CollectionId == this.Item.Id).ToArray();

            // Each label is the game name followed by its collection name in brackets, or "(?)"
            // when the game has no collection name.
            await ShowMultiSelectPopup(this._allBoardGames, x => x.Id,
                x => !string.IsNullOrWhiteSpace(x.CollectionName) ? $"{x.BoardGameName} ({x.CollectionName})"
                    : $"{x.BoardGameName} (?)", this.BoardGames, "boardgames");
		}

        #endregion
    }
}
