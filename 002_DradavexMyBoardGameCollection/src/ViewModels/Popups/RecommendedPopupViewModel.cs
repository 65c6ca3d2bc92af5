/*
 * Lists games recommended for one game, which is identified by a cloud id and fetched through
 * ICloudService, and returns the chosen game to the caller on close. OnNavigatedTo requires the
 * "cloudid" parameter, sets IsRefreshing and starts Refresh without awaiting it. GetItems is the
 * override that fetches the recommendations, maps them to rows and sorts them by name. Selecting a
 * row closes the popup with the game's cloud id, name and year as parameters.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class RecommendedPopupViewModel : ListViewModel<RecommendedForList>
    {
        #region services

        private readonly ICloudService _cloudService;

        #endregion

        #region data

        private string _cloudId;

        #endregion

        #region commands

        public ICommand ClosePopupCommand => GetCommand(async () =>
        {
            await NavigationService.GoBackAsync();
        });

        #endregion

        #region ctor

        public RecommendedPopupViewModel(INavigationService navigationService, ICloudService cloudService) 
            : base(navigationService)
        {
            _cloudService = cloudService;
        }

        #endregion

        #region framework override

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            _cloudId = this.GetParameterValue<string>(parameters, "cloudid");

            // A missing id is an error here rather than an empty list.
            if (string.IsNullOrEmpty(_cloudId))
                throw new InvalidDataException("Can't load recommended. Cloudid == null");

            IsRefreshing = true;
#pragma warning disable 4014
            // Started without awaiting so navigation is not held up; the compiler warning for the
            // unawaited task is suppressed around the call.
            Refresh(false);
#pragma warning restore 4014
        }

        protected override async Task OnItemSelected(RecommendedForList item)
        {
            // When called with null, the current SelectedItem is used instead.
            if (item == null)
                item = SelectedItem;
            if (item == null)
                return;

            // Cleared so the same row can be selected again.
            SelectedItem = null;

            // These values travel back to the calling page through Close.
            var nav = new NavigationParameters
            {
                {"open-detail-for-also-like", true},
                {"cloudid", item.CloudId},
                {"name", item.Name},
                {"year", item.Year}
            };

            await Close(nav);
        }

        #endregion

        #region methods

        protected override async Task<IEnumerable<RecommendedForList>> GetItems()
        {
            var recs = await _cloudService.GetRecommendedAsync(_cloudId);

            if (recs != null)
            {
                var items = recs.Select(x => new RecommendedForList
                {
                    CloudId = x.item.id,
                    Description = x.description,
                    Name = x.item.name,
                    ImageUrl = x.image.src,
                    Year = string.IsNullOrEmpty(x.yearpublished) ? 0 : int.Parse(x.yearpublished)
                }).ToList();

                // Ordinal order compares character codes, so "Zoo" sorts before "apple".
                items.Sort((a,b) => string.CompareOrdinal(a.Name, b.Name));
                return items;
            }

            // A null response from the service yields an empty list.
            return new List<RecommendedForList>();
        }

        #endregion
    }
}
