/*
 * Lets the user pick several entries from an array passed in the navigation parameters. It hands
 * the outcome back to the previous page under keys that start with a caller-supplied prefix. Each
 * command sets SelectionMade and NewSelected before going back. OnNavigatedFrom turns those flags
 * into one result parameter: the selected ids, a request for a new entry, or a cancel.
 * ClosePopupCommand leaves both flags false, so it reports cancel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using Xamarin.Forms;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.MultiSelect;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class MultiSelectPopupViewModel : ViewModelBase
    {
        #region parameters

        /// <summary>
        /// Prepended to every result key; for example, the prefix "tags" gives
        /// "tags-selected-id-array".
        /// </summary>
        public string ReturnPrefix { get; set; }
        public bool SelectionMade { get; set; }
        public bool NewSelected { get; set; }

        #endregion

        #region properties

        public SelectItemForList[] Items
        {
            get => GetValue<SelectItemForList[]>();
            set => SetValue(value);
        }

        /// <summary>
        /// Entries are stored as object and cast back to SelectItemForList when the result ids are
        /// built.
        /// </summary>
        public ObservableCollection<object> SelectedItems
        {
            get => GetValue<ObservableCollection<object>>();
            set => SetValue(value);
        }

        public bool ShowNew
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public String PopupTitle
        {
            get => GetValue<String>();
            set => SetValue(value);
        }

        #endregion

        #region commands

        public ICommand NewCommand => GetCommand(async () =>
        {
            await New();
        });

        public ICommand ClearCommand => GetCommand(async () =>
        {
            await Clear();
        });

        public ICommand SelectCommand => GetCommand(async () =>
        {
            await Select();
        });

        public ICommand ClosePopupCommand => GetCommand(async () =>
        {
            await NavigationService.GoBackAsync();
        });

        #endregion

        #region commands actions

        private async Task Clear()
        {
            // Clear counts as a selection, so the caller receives an empty id array rather than a
            // cancel.
            SelectedItems.Clear();
            await Select();
        }

        private async Task New()
        {
            SelectionMade = false;
            // The two flags are mutually exclusive; OnNavigatedFrom checks SelectionMade first.
            NewSelected = true;
            await NavigationService.GoBackAsync();
        }

        private async Task Select()
        {
            SelectionMade = true;
            NewSelected = false;
            await NavigationService.GoBackAsync();
        }

        #endregion

        #region ctor

        public MultiSelectPopupViewModel(INavigationService navigationService) : base(navigationService)
        {
            SelectionMade = false;
            NewSelected = false;
            // Created once here; OnNavigatedTo appends the preselected entries to it.
            SelectedItems = new ObservableCollection<object>();
        }

        #endregion

        #region framework override

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // "show-new" defaults to false and "title" defaults to "SELECT ITEMS", which is shown
            // upper-cased.
            ShowNew = this.GetParameterValue(parameters, "show-new", false);
            ReturnPrefix = this.GetParameterValue<string>(parameters, "return-prefix");
            Items = this.GetParameterValue<SelectItemForList[]>(parameters, "items-array");
            PopupTitle = this.GetParameterValue<string>(parameters, "title", "SELECT ITEMS").ToUpperInvariant();

            SelectedItems.AddRange(this.GetParameterValue<SelectItemForList[]>(parameters, "selected-items-array"));
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (SelectionMade)
            {
                // Each selected item's Id is converted to a string for the returned array.
                parameters.Add($"{ReturnPrefix}-selected-id-array", SelectedItems.Select(x => ((SelectItemForList)x).Id.ToString()).ToArray());
                return;
            }

            if (NewSelected)
            {
                parameters.Add($"{ReturnPrefix}-new", true);
                return;
            }

            // Reached only when neither a selection nor "new" was chosen.
            parameters.Add($"{ReturnPrefix}-selected-cancel", true);
        }

        #endregion
    }
}
