/*
 * Edits a board game filter: the collection, the number-of-players mode, and the tag, mechanic and
 * category selections, the last three chosen in a multi-select popup. OnNavigatedTo runs both when
 * this popup opens and when a multi-select popup returns to it. The three checks at its start take
 * a returned selection and write it into Filter, and only a first arrival sets the title, the
 * collections and the filter. Apply hands a clone of the filter back to the opener, while
 * ClosePopupCommand goes back without one.
 */
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.CollectionList;
using Dradavex.MyBoardGameCollection.Objects;
using System.Collections.Generic;
using Prism.Events;
using Prism.Navigation;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class FilterPopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Hold the last list shown in each multi-select popup, so the check that runs on return is
        /// given the same list.
        /// </summary>
        private List<Tag> _tags;
        private List<Mechanic> _mechanics;
        private List<Category> _categories;
        private DataRepository DataRepository { get; }

        public string Title { get => GetValue<string>(); set => SetValue(value); }

        public List<CollectionForList> Collections { get => GetValue<List<CollectionForList>>(); set => SetValue(value); }

        public BoardGameFilter Filter { get => GetValue<BoardGameFilter>(); set => SetValue(value); }


        public ICommand ToggleUseNumberOfPlayersExactCommand => GetCommand(() => ToggleUseNumberOfPlayersExact());
        public ICommand ClearCommand => GetCommand(() => Clear());
        public ICommand ApplyCommand => GetCommand(async () => await Apply());

        public ICommand SelectTagsCommand => GetCommand(async () =>
        {
            var tags = await DataRepository.GetAsync<Tag>();
            // The assignment inside the call stores the list before the popup opens, so it is
            // available when the result comes back; the current Filter.Tags are passed along under
            // the key "tags".
            await this.ShowMultiSelectPopup(_tags = tags, x => x.Id, x => x.Name, Filter.Tags, "tags", false);
        });

        public ICommand SelectMechanicsCommand => GetCommand(async () =>
        {
            // Only mechanics used by at least one board game are offered, whereas for tags the
            // whole table is read.
            var mechanics = await DataRepository.GetMechanicsUsedInBoardGames();
            await this.ShowMultiSelectPopup(_mechanics = mechanics, x => x.Id, x => x.Name, Filter.Mechanics, "mechanics", false);
        });

        public ICommand SelectCategoriesCommand => GetCommand(async () =>
        {
            var categories = await DataRepository.GetCategoriesUsedInBoardGames();
            await this.ShowMultiSelectPopup(_categories = categories, x => x.Id, x => x.Name, Filter.Categories, "categories", false);
        });
        
        public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());

        public FilterPopupViewModel(INavigationService navigationService, DataRepository dataRepository) : base(navigationService)
        {
            DataRepository = dataRepository;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Each check returns true once it has handled a returned selection; returning at that
            // point keeps the Title, Collections and Filter already in place.
            if (CheckForSelectedTagsUpdated(parameters))
                return;
            if (CheckForSelectedMechanicsUpdated(parameters))
                return;
            if (CheckForSelectedCategoriesUpdated(parameters))
                return;

            Title = "FILTER";
            // Without a "collections" parameter an empty list is used, so the Find below never
            // runs on null.
            Collections = GetParameterValue(parameters, "collections", new List<CollectionForList>());
            Filter = GetParameterValue<BoardGameFilter>(parameters, "filter");
            // The picker matches by reference, so the filter takes the listed copy of its collection.
            if (Filter?.Collection != null) Filter.Collection = Collections.Find(x => x.Id == Filter.Collection.Id) ?? Filter.Collection;
        }

        private void ToggleUseNumberOfPlayersExact()
        {
            Filter.UseNumberOfPlayersExact = !Filter.UseNumberOfPlayersExact;
        }

        private bool CheckForSelectedTagsUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated(parameters, "tags", _tags, x => x.Id, items => Filter.Tags = items);
        }

        private bool CheckForSelectedMechanicsUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated(parameters, "mechanics", _mechanics, x => x.Id, items => Filter.Mechanics = items);
        }

        private bool CheckForSelectedCategoriesUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated(parameters, "categories", _categories, x => x.Id, items => Filter.Categories = items);
        }

        private void Clear()
        {
            Filter?.Clear();
            // Filter.Clear changes the existing object rather than the property, so the change is
            // raised by hand to refresh the bindings.
            RaisePropertyChanged(nameof(Filter));
        }

        private async System.Threading.Tasks.Task Apply()
        {
            // A clone is sent back instead of the edited instance; when there is no filter the
            // value is null.
            var parameters = new NavigationParameters{
                {"filter", Filter?.Clone()}
                };
            await NavigationService.GoBackAsync(parameters);
        }
    }
}
