/*
 * Drives list pages by loading items from overridable fetch methods and keeping a flat list and,
 * when grouping is on, a grouped list in step. Refresh clears both lists when forced, calls
 * GetGroupedItems or GetItems depending on IsGrouped, then replaces or appends to the current
 * contents as ReplaceItems decides, wrapping the change in the OnAddItemsBegin and OnAddItemsEnd
 * hooks. Items and GroupedItems are stored through GetValue and SetValue, and their setters
 * re-raise ItemCount. Selecting or adding an item navigates to EditPage when a subclass supplies
 * one, passing the item's Id for edits, while AddItem, DeleteItem and GetOrCreateItem let
 * subclasses change the lists one item at a time.
 */
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.Base
{
    /// <summary>
    /// T needs a parameterless constructor because CreateItem builds items with only their Id set.
    /// </summary>
    public abstract class ListViewModel<T> : ViewModelBase where T : ForListModel, new()
    {
        /// <summary>
        /// Set only by the constructor that takes it; the other constructor leaves it null.
        /// </summary>
        protected DataRepository DataRepository { get; }

        /// <summary>
        /// Chooses which fetch method Refresh calls and whether AddItem also files items into
        /// groups; subclasses override it.
        /// </summary>
        protected virtual bool IsGrouped { get; set; } = false;
        /// <summary>
        /// When true, each OnNavigatedTo runs a non-forced Refresh.
        /// </summary>
        protected virtual bool RefreshOnNavigatedTo => false;

        /// <summary>
        /// Called just before and after a refresh writes fetched items, and only when the fetch
        /// returned a non-null result that is not the current Items reference.
        /// </summary>
        public Action OnAddItemsBegin { get; set; }
        public Action OnAddItemsEnd { get; set; }

        #region Property - IsRefreshing
        public virtual bool IsRefreshing
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        #endregion

        #region Property - Items
        public virtual IList<T> Items
        {
            get => GetValue<IList<T>>();
            set
            {
                SetValue(value);
                // Replacing the list changes the count, so ItemCount is re-raised; adding to or
                // clearing the existing list does not pass through this setter.
                OnItemCountUpdated();
            }
        }
        #endregion

        public T SelectedItem
        {
            get => GetValue<T>();
            set => SetValue(value);
        }

        #region Property - GroupedItems
        public virtual IList<ForListGrouped<T>> GroupedItems
        {
            get => GetValue<IList<ForListGrouped<T>>>();
            set
            {
                SetValue(value);
                OnItemCountUpdated();
            }
        }

        #endregion

        protected virtual void OnItemCountUpdated()
        {
            RaisePropertyChanged(nameof(ItemCount));
        }

        /// <summary>
        /// In grouped mode the count sums the groups, e.g. groups of 3 and 2 items give 5; a null
        /// list counts as 0.
        /// </summary>
        public int ItemCount => IsGrouped ? GroupedItems?.Sum(x => x.Count) ?? 0 : Items?.Count ?? 0;

        /// <summary>
        /// GetCommand caches by property name, so every getter call returns the same command
        /// created on first access.
        /// </summary>
        public ICommand AddCommand => GetCommand(
            async () =>
            await Add()
            );

        public virtual ICommand RefreshCommand => GetCommand(
            async () =>
            await Refresh(true)
            );

        /// <summary>
        /// ItemData that is not a T becomes null, and OnItemSelected then falls back to
        /// SelectedItem.
        /// </summary>
        public ICommand ItemTappedCommand => GetCommand<ItemTappedEventArgs>(
            async x =>
            await OnItemSelected(x.ItemData as T)
            );

        public ICommand ItemSelectedCommand => GetCommand<object>(
            async x =>
            await OnItemSelected(x as T)
            );

        /// <summary>
        /// Chains to the other constructor first, so the base setup runs before DataRepository is
        /// stored.
        /// </summary>
        protected ListViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator = null, IUserDialogs userDialog = null) : this(navigationService, eventAggregator, userDialog)
        {
            DataRepository = dataRepository;
        }
        protected ListViewModel(INavigationService navigationService, IEventAggregator eventAggregator = null, IUserDialogs userDialog = null) : base(navigationService, eventAggregator, userDialog)
        {

        }
        #region Fetching Data

        /// <summary>
        /// Throws unless overridden; Refresh calls this one only when IsGrouped is false, and
        /// GetGroupedItems only when it is true.
        /// </summary>
        protected virtual Task<IEnumerable<T>> GetItems()
        {
            throw new NotImplementedException();
        }

        protected virtual Task<IEnumerable<ForListGrouped<T>>> GetGroupedItems()
            => throw new NotImplementedException();
        #endregion

        #region Override Methods
        /// <summary>
        /// Being async void, the refresh runs without the navigation caller waiting for it.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (RefreshOnNavigatedTo)
            {
                await Refresh();
            }
        }
        #endregion

        protected virtual string EditPage => null;

        #region Item Methods

        /// <summary>
        /// Does nothing when EditPage is null or empty; otherwise opens it with no id, unlike
        /// OnItemSelected.
        /// </summary>
        protected virtual async Task Add()
        {
            if (string.IsNullOrEmpty(EditPage))
                return;

            await NavigateToAsync(EditPage);
        }
        protected virtual bool ReplaceItems()
        {
            return true;
        }
        /// <summary>
        /// A null argument falls back to SelectedItem, so commands that pass nothing still act on
        /// the bound selection.
        /// </summary>
        protected virtual async Task OnItemSelected(T item)
        {
            if (item == null)
            {
                item = SelectedItem;
            }

            if (item == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(EditPage))
            {
                await NavigateToAsync(EditPage, new NavigationParameters { { "id", item.Id } });
            }


            // Clearing the selection makes a later pick of the same item a real change, since
            // SetValue ignores a value equal to the stored one.
            SelectedItem = null;
        }

        /// <summary>
        /// In grouped mode the item goes to the group whose Name equals groupOnKey, creating that
        /// group if absent; in every mode it is also appended to Items. GroupedItems is changed in
        /// place, so its change notification is raised by hand afterwards.
        /// </summary>
        protected T AddItem(T item, string groupOnKey = null)
        {
            if (IsGrouped)
            {
                if (GroupedItems == null)
                {
                    GroupedItems = new List<ForListGrouped<T>>();
                }

                var group = GroupedItems.FirstOrDefault(x => x.Name == groupOnKey);

                if (group == null)
                {
                    GroupedItems.Add(new ForListGrouped<T>(groupOnKey, new System.Collections.ObjectModel.ObservableCollection<T> { item }));
                }
                else
                {
                    group.Add(item);
                }

                RaisePropertyChanged(nameof(GroupedItems));
            }

            if (Items == null)
            {
                // The first item creates the list through the setter, which also re-raises
                // ItemCount; later items are added to the existing list.
                Items = new List<T> { item };
            }
            else
            {
                Items.Add(item);
            }

            return item;
        }

        /// <summary>
        /// Removes the item from every group holding that Id, then the first match from Items; a
        /// group left empty stays in GroupedItems, and an unknown Id changes nothing.
        /// </summary>
        protected void DeleteItem(string itemId)
        {
            if (GroupedItems != null && GroupedItems.Count > 0)
            {
                foreach (var group in GroupedItems)
                {
                    var itemInGroup = group.FirstOrDefault(x => x.Id == itemId);

                    if (itemInGroup != null)
                    {
                        group.Remove(itemInGroup);
                    }
                }
            }

            var item = Items?.FirstOrDefault(x => x.Id == itemId);

            if (item != null)
            {
                Items?.Remove(item);
            }
        }

        protected T GetItem(UserEntity entity)
            => Items?.FirstOrDefault(x => x.Id == entity.Id);

        protected T CreateItem(UserEntity entity)
        {
            var item = new T { Id = entity.Id };

            // No group key is passed, so in grouped mode the new item lands in the group whose
            // Name is null.
            return AddItem(item);
        }

        /// <summary>
        /// Returns the item in Items with the entity's Id, or creates one and adds it through
        /// AddItem.
        /// </summary>
        protected T GetOrCreateItem(UserEntity entity)
        {
            var item = GetItem(entity);

            if (item == null)
            {
                item = CreateItem(entity);
            }

            return item;
        }

        /// <summary>
        /// force empties both lists before fetching, so the fetch fills them from scratch.
        /// </summary>
        protected virtual async Task Refresh(bool force = false)
        {
            try
            {
                if (force)
                {
                    Items?.Clear();
                    GroupedItems?.Clear();
                }

                if (IsGrouped)
                {
                    await RefreshAsGroupedList();
                }
                else
                {
                    await RefreshAsSimpleList();
                }
            }
            finally
            {
                // Runs even if the fetch throws, so the refreshing flag is always cleared and
                // ItemCount re-raised for in-place changes; the exception still propagates.
                IsRefreshing = false;
                OnItemCountUpdated();

                Log("Refresh Done");
            }
        }

        private async Task RefreshAsGroupedList()
        {
            var items = await GetGroupedItems();

            // A null fetch result drops the grouped list but leaves Items as it was.
            if (items == null)
            {
                GroupedItems = null;
            }
            else if (!ReferenceEquals(items, Items))
            {
                OnAddItemsBegin?.Invoke();

                // The replace branch empties an existing GroupedItems before refilling it; only a
                // null list is replaced by a new observable collection.
                if (ReplaceItems() || GroupedItems == null)
                {
                    if (GroupedItems != null)
                    {
                        GroupedItems.Clear();
                        foreach (var item in items)
                        {
                            GroupedItems.Add(item);
                        }
                    }
                    else
                    {
                        GroupedItems = new System.Collections.ObjectModel.ObservableCollection<ForListGrouped<T>>(items);
                    }

                    // Items becomes a flat copy of every fetched group's members in group order,
                    // e.g. groups [a, b] and [c] give [a, b, c].
                    var tempList = new List<T>();
                    foreach (var item in items)
                    {
                        tempList.AddRange(item);
                    }

                    Items = tempList;
                }
                else
                {
                    // Appending puts the fetched groups after the existing ones, while Items is
                    // replaced by the members of the fetched groups only.
                    var tempList = new List<T>();
                    foreach (var item in items)
                    {
                        GroupedItems.Add(item);
                        tempList.AddRange(item);
                    }

                    Items = tempList;
                }

                OnAddItemsEnd?.Invoke();
            }
        }

        private async Task RefreshAsSimpleList()
        {
            var items = await GetItems();

            // A null fetch result sets Items to null, which the setter reports as a count of 0.
            if (items == null)
            {
                Items = null;
            }
            else if (!ReferenceEquals(items, Items))
            {
                OnAddItemsBegin?.Invoke();

                // With the default ReplaceItems of true the fetched items replace the current
                // ones; a subclass returning false makes each refresh append instead.
                if (ReplaceItems() || Items == null)
                {
                    if (Items != null)
                    {
                        // A refresh that ran alongside may have filled the list since this one emptied it.
                        Items.Clear();
                        foreach (var item in items)
                        {
                            Items.Add(item);
                        }
                    }
                    else
                    {
                        // A null list is replaced through the setter with an observable copy of
                        // the fetched items.
                        Items = new System.Collections.ObjectModel.ObservableCollection<T>(items);
                    }
                }
                else
                {
                    // Appending changes the existing list in place; ItemCount is re-raised
                    // afterwards by Refresh.
                    foreach (var item in items)
                    {
                        Items.Add(item);
                    }
                }

                OnAddItemsEnd?.Invoke();
            }
        }
        #endregion
    }
}
