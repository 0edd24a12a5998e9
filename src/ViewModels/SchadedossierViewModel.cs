/*
 * The list from api/schadedossiers, offered for binding as SchadedossierInput; GetSchadedossiers
 * loads it and ShowDetailView opens the dossier with a given Nummer.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DormeNia.Models.Input;
using DormeNia.Views;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class SchadedossierViewModel : ListViewModel<SchadedossierInput>
    {
        public SchadedossierViewModel() : this(null)
        {
        }

        public SchadedossierViewModel(INavigation navigation) : base(navigation, "api/schadedossiers")
        {
        }

        public ObservableCollection<SchadedossierInput> SchadedossierInput => Items;

        public Task GetSchadedossiers() => Load();

        /// <summary>Opens the loaded dossier with that number.</summary>
        public async void ShowDetailView(int nummer)
        {
            // Only loaded items are searched: a number that is not among them opens nothing, and
            // with duplicate numbers the first one opens.
            var item = Items.FirstOrDefault(i => i.Nummer == nummer);
            if (item != null)
                await navigation.PushAsync(new SchadedossierDetailPage(item, navigation));
        }
    }
}
