/*
 * Shared base of the view models: change notices through SetProperty, the IsLoading flag each
 * server call raises, and alerts and prompts shown on the application's current main page.
 * IsEnabled depends on IsLoading, so the IsLoading setter also announces IsEnabled, which covers
 * subclasses that override it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when a view model is built with its parameterless constructor; among these view
        /// models only SettingsViewModel checks for that before navigating.
        /// </summary>
        protected readonly INavigation navigation;
        bool isLoading;

        public BaseViewModel(INavigation navigation)
        {
            this.navigation = navigation;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True while a call to the server runs.</summary>
        public bool IsLoading
        {
            get => isLoading;
            set
            {
                if (SetProperty(ref isLoading, value))
                    OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public virtual bool IsEnabled => !IsLoading;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // Returns false without any notice when the value is unchanged, so setters can add
            // extra notices only on real changes.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(name);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string name = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        /// <summary>
        /// Both go through Application.Current.MainPage rather than the navigation, so they work
        /// even when navigation is null.
        /// </summary>
        protected static Task Alert(string title, string message) =>
            Application.Current.MainPage.DisplayAlert(title, message, "OK");

        protected static Task<string> Prompt(string title, string message) =>
            Application.Current.MainPage.DisplayPromptAsync(title, message, "OK", "Annuleren");
    }
}
