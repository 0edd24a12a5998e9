/*
 * Each time the page appears, it builds a new LoginViewModel with this page's navigation, binds it
 * and runs its logged-in check; an event handler opens settings.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DormeNia.ViewModels;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        private LoginViewModel vm;

        public LoginPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // A fresh view model on every appearance means no state from the last visit
                // carries over.
                BindingContext = new LoginViewModel(Navigation);
                vm = BindingContext as LoginViewModel;
                vm.CheckLoggedIn();
            }
            catch (Exception)
            {
                // Any exception from setup is swallowed here.
                base.OnAppearing();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }


        async void Settings_Activated(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SettingsPage(Navigation));
        }
    }
}
