/*
 * Xamarin.Forms page that binds to a VoertuigDetailViewModel and asks the user to confirm before
 * the back button leaves unsent data behind.
 */
using DormeNia.Models.Input;
using DormeNia.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoertuigDetailPage : ContentPage
    {
        /// <summary>
        /// Holds the binding context as its typed view model, set only by the two-argument
        /// constructor, so it stays null after the parameterless one.
        /// </summary>
        VoertuigDetailViewModel vm;

        public VoertuigDetailPage() =>
            InitializeComponent();

        public VoertuigDetailPage(VoertuigInput i, INavigation nav)
        {
            InitializeComponent();
            BindingContext = new VoertuigDetailViewModel(i, nav);
            vm = BindingContext as VoertuigDetailViewModel;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var result = await DisplayAlert("Waarschuwing!", "Wenst u terug te gaan zonder up te loaden? Niet verzonden data gaat verloren.", "Ja", "Nee");
                if (result)
                    await Navigation.PopAsync();

            });
            // Returning true cancels the default back navigation, so the page is popped only after
            // the alert returns "Ja".
            return true;
        }
    }
}
