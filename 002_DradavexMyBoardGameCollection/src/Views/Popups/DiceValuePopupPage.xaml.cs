/*
 * Shows a dice roll result in a popup, drawing a two-sided roll as a coin with one face
 * highlighted and any other roll as a number. The caller sets DiceMax and DiceValue before showing
 * the page, because OnAppearing reads them only at that point. A tap or a button click closes it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiceValuePopupPage
    {
        public int DiceMax { get; set; }
        public int DiceValue { get; set; }

        public DiceValuePopupPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A DiceMax of 2 means a coin: a DiceValue of 1 darkens tails, and any other value,
            // such as 2, darkens heads.
            if (DiceMax == 2)
            {
                DiceValueLabel.IsVisible = false;
                CoinFlipLayout.IsVisible = true;

                if (DiceValue == 1)
                {
                    TailsLabel.GlyphColor = Color.Black;
                    HeadsLabel.GlyphColor = Color.LightGray;
                }
                else
                {
                    TailsLabel.GlyphColor = Color.LightGray;
                    HeadsLabel.GlyphColor = Color.Black;
                }
            }
            else
            {
                // Both visibilities are set on every appearance, so the page shows only one of the
                // two layouts.
                DiceValueLabel.IsVisible = true;
                CoinFlipLayout.IsVisible = false;
                DiceValueLabel.Text = DiceValue.ToString();
            }
        }

        /// <summary>
        /// Both handlers pop the topmost popup from the plugin's navigation stack.
        /// </summary>
        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }
    }
}
