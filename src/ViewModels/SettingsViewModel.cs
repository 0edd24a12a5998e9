/*
 * Edits the server address: CurrentIp shows the stored address and Ip holds a new one being typed.
 * Test pings the typed address, or the stored one when nothing is typed, without saving it; Save
 * stores the trimmed typed address and closes the page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DormeNia.Models;
using DormeNia.Services;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        string currentIp;
        string ip;

        public SettingsViewModel() : this(null)
        {
        }

        public SettingsViewModel(INavigation navigation) : base(navigation)
        {
            // Read once here; a change to Settings made elsewhere later does not show.
            currentIp = Settings.ServerAddress;
            TestCommand = new Command(async () => await Test());
            SaveCommand = new Command(async () => await Save());
        }

        public string CurrentIp { get => currentIp; set => SetProperty(ref currentIp, value); }

        public string Ip { get => ip; set => SetProperty(ref ip, value); }

        public ICommand TestCommand { get; }

        public ICommand SaveCommand { get; }

        async Task Test()
        {
            IsLoading = true;
            string result;
            try
            {
                // A RestService given an address ignores Settings.ServerAddress, so an address can
                // be tried before it is saved; the stored token is still sent.
                await new RestService(string.IsNullOrWhiteSpace(Ip) ? CurrentIp : Ip).PingAsync();
                result = "De connectie met de server is gelukt.";
            }
            catch (Exception e)
            {
                result = "De connectie met de server is mislukt: " + e.Message;
            }
            // Cleared before the alert, so the page is usable again while the result shows.
            IsLoading = false;
            await Alert("Test connectie", result);
        }

        async Task Save()
        {
            if (string.IsNullOrWhiteSpace(Ip))
            {
                await Alert("Save", "Geef een nieuw server adres in.");
                return;
            }
            Settings.ServerAddress = Ip.Trim();
            CurrentIp = Settings.ServerAddress;
            // Clearing Ip makes a following Test use the newly stored address.
            Ip = null;
            // With the parameterless constructor navigation is null, and the page then stays open.
            if (navigation != null)
                await navigation.PopAsync();
        }
    }
}
