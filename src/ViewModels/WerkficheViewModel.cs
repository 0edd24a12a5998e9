/*
 * The list from api/werkfiches, offered for binding as WerkficheInput; GetWerkfiches loads it, and
 * ShowDetailView pushes the detail page of the given item with the same navigation.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DormeNia.Models.Input;
using DormeNia.Views;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class WerkficheViewModel : ListViewModel<WerkficheInput>
    {
        public WerkficheViewModel() : this(null)
        {
        }

        public WerkficheViewModel(INavigation navigation) : base(navigation, "api/werkfiches")
        {
        }

        public ObservableCollection<WerkficheInput> WerkficheInput => Items;

        public Task GetWerkfiches() => Load();

        public async void ShowDetailView(WerkficheInput item) =>
            await navigation.PushAsync(new WerkficheDetailPage(item, navigation));
    }
}
