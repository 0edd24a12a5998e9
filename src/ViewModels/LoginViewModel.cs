/*
 * Authenticate posts the typed name and password, stores the token and user, and replaces the main
 * page with the menu; CheckLoggedIn reaches the menu from a stored token without a password. The
 * OnPropertyChanged override ties derived values to their sources: a change of Username, Password
 * or IsLoading re-announces IsLoginEnabled and re-evaluates the command, and a change of Error
 * re-announces ErrorOccurred.
 */
using System;
using System.Threading.Tasks;
using DormeNia.Models;
using DormeNia.Services;
using DormeNia.Views;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        string username;
        string password;
        string error;
        bool areCredentialsInvalid;

        public LoginViewModel() : this(null)
        {
        }

        public LoginViewModel(INavigation navigation) : base(navigation)
        {
            // The canExecute check reads IsLoginEnabled, so the command cannot run while the name
            // is blank, the password is empty or a call runs.
            AuthenticateCommand = new Command(async () => await Authenticate(), () => IsLoginEnabled);
        }

        public string Username { get => username; set => SetProperty(ref username, value); }

        public string Password { get => password; set => SetProperty(ref password, value); }

        public bool IsLoginEnabled => !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrEmpty(Password) && !IsLoading;

        public bool AreCredentialsInvalid { get => areCredentialsInvalid; set => SetProperty(ref areCredentialsInvalid, value); }

        public string Error { get => error; set => SetProperty(ref error, value); }

        public bool ErrorOccurred => !string.IsNullOrEmpty(Error);

        public Command AuthenticateCommand { get; }

        protected override void OnPropertyChanged(string name = null)
        {
            base.OnPropertyChanged(name);
            if (name == nameof(Username) || name == nameof(Password) || name == nameof(IsLoading))
            {
                base.OnPropertyChanged(nameof(IsLoginEnabled));
                AuthenticateCommand?.ChangeCanExecute();
            }
            if (name == nameof(Error))
                base.OnPropertyChanged(nameof(ErrorOccurred));
        }

        async Task Authenticate()
        {
            IsLoading = true;
            // Both error states are reset first, so a retry does not show the previous failure
            // beside a new result.
            AreCredentialsInvalid = false;
            Error = null;
            try
            {
                var result = await new RestService().LoginAsync(Username, Password);
                // The token is saved before ShowMenu, so the first server calls from the menu
                // already send it.
                TokenService.SaveToken(result.Token);
                Settings.AuthorizedUser = result.User;
                ShowMenu();
            }
            catch (UnauthorizedAccessException)
            {
                // A 401 from api/login means the name or password is wrong; any other failure,
                // such as no address set or a timeout, goes to Error with its message.
                AreCredentialsInvalid = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            // Also reached after success, when the main page has already been replaced.
            IsLoading = false;
        }

        /// <summary>
        /// With a stored token, asks the server for its user: the menu when it knows the token,
        /// the tokens removed when it answers 401.
        /// </summary>
        public async void CheckLoggedIn()
        {
            // Without a token there is nothing to check, and the login form stays as it is.
            if (string.IsNullOrEmpty(Settings.TokenStr))
                return;
            IsLoading = true;
            try
            {
                Settings.AuthorizedUser = await new RestService().GetUserAsync();
                ShowMenu();
            }
            catch (UnauthorizedAccessException)
            {
                // The refused token and user are cleared, so later checks return at once; other
                // failures keep them for another try.
                TokenService.RemoveTokens();
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            IsLoading = false;
        }

        /// <summary>
        /// Replaces the whole main page instead of pushing onto a stack, so the back button cannot
        /// lead back to the login page.
        /// </summary>
        static void ShowMenu() =>
            Application.Current.MainPage = new NavigationPage(new MainPage())
            {
                BarBackgroundColor = Color.FromHex("#2791D0"),
                BarTextColor = Color.White
            };
    }
}
