/*
 * Asks a yes/no question and reports the answer back to the page that opened it. OnNavigatedTo
 * reads the title, the text, the return key and an optional extra value. OnNavigatedFrom writes
 * YesSelected under the return key, and writes the extra value under "extra" when one is present.
 */
using System.Windows.Input;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class ConfirmPopupViewModel : ViewModelBase
    {
        public bool YesSelected { get; set; }

        public string ReturnKey { get; set; }

        public string Title { get => GetValue<string>(); set => SetValue(value); }

        public string Text { get => GetValue<string>(); set => SetValue(value); }

        public string ExtraValue { get => GetValue<string>(); set => SetValue(value); }

        public ICommand YesCommand
            => GetCommand(async () => await Yes());

        public ICommand ClosePopupCommand
            => GetCommand(async () => await NavigationService.GoBackAsync());


        public ConfirmPopupViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            
            Title = GetParameterValue<string>(parameters, "title")?.ToUpperInvariant();
            Text = GetParameterValue<string>(parameters, "text");
            // Callers can choose the key the answer is returned under; when none is given it is
            // "confirm-result".
            ReturnKey = GetParameterValue(parameters, "return-key", "confirm-result");
            ExtraValue = GetParameterValue<string>(parameters, "extra");
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            parameters.Add(ReturnKey, YesSelected);
            if (!string.IsNullOrEmpty(ExtraValue))
                parameters.Add("extra", ExtraValue);
        }

        private async System.Threading.Tasks.Task Yes()
        {
            // Set before Close so the value is already in place when OnNavigatedFrom runs; closing
            // through ClosePopupCommand leaves it false.
            YesSelected = true;
            await Close();
        }
    }
}
