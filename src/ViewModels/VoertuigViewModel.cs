/*
 * The list from api/voertuigen, with a text filter. FilterCommand prompts for text and turns it
 * into a filter string for the grid, and ClearFilterCommand empties it. Items itself is never
 * narrowed here; only Filter changes.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DormeNia.Models.Input;
using DormeNia.Views;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class VoertuigViewModel : ListViewModel<VoertuigInput>
    {
        string filter;

        public VoertuigViewModel() : this(null)
        {
        }

        public VoertuigViewModel(INavigation navigation) : base(navigation, "api/voertuigen")
        {
            FilterCommand = new Command(async () =>
            {
                var text = await Prompt("Filter", "Zoek op klant, nummerplaat of chassisnummer.");
                if (string.IsNullOrWhiteSpace(text))
                    return;
                // Quotes are doubled so that they stay inside the quoted literal: a'b becomes
                // 'a''b'.
                var quoted = text.Trim().Replace("'", "''");
                // Matches rows whose Klant, Nummerplaat or Chassisnummer contains the text; typing
                // 1AB gives three Contains terms joined by Or.
                Filter = $"Contains([Klant], '{quoted}') Or Contains([Nummerplaat], '{quoted}') Or Contains([Chassisnummer], '{quoted}')";
            });
            // Empty rather than null; FilterActive is false for both.
            ClearFilterCommand = new Command(() => Filter = "");
        }

        public ObservableCollection<VoertuigInput> VoertuigInput => Items;

        public string Filter
        {
            get => filter;
            set
            {
                // FilterActive is announced only when Filter really changes.
                if (SetProperty(ref filter, value))
                    OnPropertyChanged(nameof(FilterActive));
            }
        }

        public bool FilterActive => !string.IsNullOrEmpty(Filter);

        public ICommand FilterCommand { get; }

        public ICommand ClearFilterCommand { get; }

        public Task GetVoertuigen() => Load();

        /// <summary>
        /// Pushes the tapped item itself, so the detail page holds the same object as the list.
        /// </summary>
        public async void ShowDetailView(VoertuigInput item) =>
            await navigation.PushAsync(new VoertuigDetailPage(item, navigation));
    }
}
