/*
 * Extension methods on ViewModelBase let a view model pick a Collection, or create one on the
 * spot. UserSelectCollection loads id-and-name projections ordered by name. When none exist, it
 * first creates a default collection and reloads. It then passes Models.New.COLLECTION to
 * LeadWith, shows a single-select popup of names, and hands the matched entry to CheckForNew.
 * CheckForNew treats an entity without an Id as the request for a new one: it prompts for a name,
 * upserts the created entity (which takes TSavedEvent as the event type), and appends it to the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class ViewModelExtensions
    {
        public static async Task<TEntity> CheckForNew<TEntity, TSavedEvent>(this ViewModelBase vm,
           DataRepository dataRepository, TEntity value, List<TEntity> items,
           string title, string placeholder,
           Func<string, TEntity> onCreate,
           Action<List<TEntity>> onReplaceCollection)
           where TEntity : UserEntity
           where TSavedEvent : Prism.Events.PubSubEvent<TEntity>, new()
        {
            // Only a non-null entity whose Id is null or empty triggers the prompt; a null value
            // or an already saved entity is returned unchanged.
            if (value != null && string.IsNullOrEmpty(value.Id))
            {
                var result = await vm.UserDialogs.PromptAsync(new Acr.UserDialogs.PromptConfig()
                {
                    Title = title,
                    Placeholder = placeholder
                });

                if (result.Ok)
                {
                    // The assignment inside the call makes value the newly created entity, so the
                    // same instance is upserted, added to items and returned.
                    await dataRepository.UpsertAsync<TEntity, TSavedEvent>(value = onCreate(result.Text));

                    items?.Add(value);

                    // The callback still runs when items is null, and then receives null.
                    onReplaceCollection(items);
                }
                else
                {
                    // Cancelling the prompt returns null, so callers see the same result as
                    // picking nothing.
                    value = null;
                }
            }

            return value;
        }
        public static async Task<Collection> UserSelectCollection(this ViewModelBase vm, DataRepository dataRepository)
        {
            var collections = await dataRepository.GetAsync<Collection>
                (x => new Collection() { Id = x.Id, Name = x.Name }, null, x => x.Name);

            if (collections == null || collections.Count == 0)
            {
                await dataRepository.CreateDefaultCollection();

                collections = await dataRepository.GetAsync<Collection>
                (x => new Collection() { Id = x.Id, Name = x.Name }, null, x => x.Name);
            }

            collections.LeadWith(Models.New.COLLECTION);

            var collectionName = await vm.ShowSingleSelectPopup(
                AppResources.Add_To,
                collections.Select(x => x.Name).ToArray());

            if (string.IsNullOrEmpty(collectionName))
                return null;

            // Matching ignores case and takes the first collection with that name; with no match
            // value stays null, and CheckForNew returns it unchanged.
            var value = collections.FirstOrDefault(x => string.Equals(collectionName, x.Name, StringComparison.OrdinalIgnoreCase));

            value = await vm.CheckForNew<Collection, CollectionSavedEvent>(dataRepository,
                value, collections,
                AppResources.Collection, AppResources.Name,
                (x) => new Collection() { Name = x },
                (items) => collections = items);

            return value;
        }
    }
}
