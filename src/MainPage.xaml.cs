using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DormeNia.Services;
using DormeNia.ViewModels;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        MainViewModel vm;

        public MainPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A fresh view model is built on every appearance, so returning from a pushed page
            // rebinds the menu with new state.
            BindingContext = new MainViewModel(Navigation);

            vm = BindingContext as MainViewModel;
        }

        private void Settings_Activated(object sender, EventArgs e)
        {
            // Not awaited, unlike the other navigation handlers.
            Navigation.PushAsync(new SettingsPage(Navigation));
        }

        private void Logout_Activated(object sender, EventArgs e)
        {
            TokenService.RemoveTokens();

            // Replacing the root page instead of pushing discards the whole navigation stack, so
            // Back cannot return to the menu after logout. Tokens are removed first so the login
            // page starts without stored credentials.
            Application.Current.MainPage = new NavigationPage(new LoginPage())
                                                    { BarBackgroundColor = Color.FromHex("#2791D0"), BarTextColor = Color.White };
        }

        private async void VoertuigOverzicht_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new VoertuigPage(Navigation));
        }

        private async void SchadedossierOverzicht_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SchadedossierPage(Navigation));
        }

        private async void WerkficheOverzicht_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new WerkfichePage(Navigation));
        }
    }
}
