/*
 * Records that a board game is loaned to a person on a given date. OnNavigatedTo loads all persons
 * with the Models.New.PERSON entry first, and sets the date to today. Save writes the chosen
 * person's id and the date onto the stored board game and goes back. Nothing is saved if no person
 * is chosen or the game is not found.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Prism.Events;
using Prism.Navigation;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Mappers;
using Dradavex.MyBoardGameCollection.Models;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using System;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class LoanPopupViewModel : ViewModelBase
    {
        private string BoardgameId { get; set; }

        private DataRepository DataRepository { get; }

        public string Title { get => GetValue<string>(); set => SetValue(value); }

        public List<Person> Persons { get => GetValue<List<Person>>(); set => SetValue(value); }

        public Person LoanedBy
        {
            get => GetValue<Person>();
            set
            {
                // The chosen value is not stored directly. It goes through CheckForNew together
                // with the current list, two resource strings and a factory that builds a Person
                // from a name, and the Person yielded by the returned task is what SetValue
                // stores; a list handed back through the callback replaces Persons.
                this.CheckForNew<Person, PersonSavedEvent>(DataRepository, value, Persons, AppResources.LoanedBy, AppResources.Name, x => new Person { Name = x },
                    items =>
                    {
                        // Setting null first means Persons is assigned twice, so it is reassigned
                        // even when the same list instance comes back.
                        Persons = null;
                        Persons = items;
                    }).ContinueWith(item => SetValue(item.Result));
            }
        }

        public DateTime LoanedOn { get => GetValue<DateTime>(); set => SetValue(value); }

        public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());
        public ICommand SaveCommand => GetCommand(async () => await Save());

        public LoanPopupViewModel(INavigationService navigationService, DataRepository dataRepository, IUserDialogs userDialogs) : base(navigationService, userDialogs: userDialogs)
        {
            DataRepository = dataRepository;
        }


        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            BoardgameId = GetParameterValue<string>(parameters, "boardgame-id");
            Title = GetParameterValue<string>(parameters, "boardgame-name");

            Persons = (await DataRepository.GetAsync<Person>())
                    .LeadWith(Models.New.PERSON);

            // Date only, so the time part is midnight.
            LoanedOn = DateTime.Now.Date;
        }

        private async Task Save()
        {
            // Without a person nothing is saved, but the popup still closes.
            if (LoanedBy != null)
            {
                var boardgame = await DataRepository.GetByIdAsync<BoardGame>(BoardgameId);
                if (boardgame != null)
                {
                    boardgame.LoanedByPersonId = LoanedBy?.Id;
                    boardgame.LoanedOn = LoanedOn;
                    // The loan fields are persisted through the upsert, which is given
                    // BoardGameSavedEvent as its event type.
                    await DataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardgame); 
                }
            }
            
            await NavigationService.GoBackAsync();
        }
    }
}
