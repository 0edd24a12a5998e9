/*
 * Load fetches the list at the path given by the subclass and refills Items with it, so a grid
 * bound to Items follows. On failure Items keeps its old rows and an alert shows the message.
 * PullToRefreshCommand reruns Load and then clears IsRefreshing after success and failure alike,
 * since Load catches its own errors.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DormeNia.Services;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    /// <summary>
    /// An overview: the list that the server sends at the given path, shown in a grid.
    /// </summary>
    public abstract class ListViewModel<T> : BaseViewModel
    {
        readonly string path;
        bool isRefreshing;

        protected ListViewModel(INavigation navigation, string path) : base(navigation)
        {
            this.path = path;
            PullToRefreshCommand = new Command(async () =>
            {
                await Load();
                IsRefreshing = false;
            });
        }

        protected ObservableCollection<T> Items { get; } = new ObservableCollection<T>();

        public ICommand PullToRefreshCommand { get; }

        public bool IsRefreshing { get => isRefreshing; set => SetProperty(ref isRefreshing, value); }

        protected async Task Load()
        {
            IsLoading = true;
            try
            {
                var list = await new RestService().GetListAsync<T>(path);
                // Items is only cleared once the new list has arrived, so a failed call leaves the
                // old rows on screen.
                Items.Clear();
                foreach (var item in list)
                    Items.Add(item);
                IsLoading = false;
            }
            catch (Exception e)
            {
                // IsLoading is cleared before the alert is awaited, so the page is usable again
                // while the alert shows.
                IsLoading = false;
                await Alert("Fout", "De lijst kon niet geladen worden: " + e.Message);
            }
        }
    }
}
