/*
 * Xamarin.Forms page code-behind that binds itself to a detail view model built from a passed
 * input and navigation object.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DormeNia.Models;
using DormeNia.Services;
using DormeNia.ViewModels;
using DormeNia.Models.Input;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WerkficheDetailPage : ContentPage
    {
        private WerkficheDetailViewModel vm;

        /// <summary>
        /// Leaves BindingContext unset and vm null, so bindings resolve nothing.
        /// </summary>
        public WerkficheDetailPage()
        {
            InitializeComponent();
        }

        public WerkficheDetailPage(WerkficheInput i, INavigation nav)
        {
            InitializeComponent();

            BindingContext = new WerkficheDetailViewModel(i, nav);
            // Typed reference to the same BindingContext object.
            vm = BindingContext as WerkficheDetailViewModel;
        }
    }
}
