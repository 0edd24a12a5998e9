/*
 * Code-behind for a page that creates its own view model from the given navigation, reloads
 * records each time the page appears, and opens a detail view on a double-tapped grid row.
 */
using DormeNia.ViewModels;
using System;

using DormeNia.Models;
using DevExpress.XamarinForms.DataGrid;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WerkfichePage : ContentPage
    {
        private WerkficheViewModel vm;
        private INavigation nav;

        public WerkfichePage()
        {
        }

        public WerkfichePage(INavigation nav)
        {
            InitializeComponent();
             BindingContext = new WerkficheViewModel(nav);
            // Keeps a typed reference to the same instance the XAML binds to.
            vm = BindingContext as WerkficheViewModel;
            this.nav = nav;
        }
     
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await vm.GetWerkfiches().ConfigureAwait(false);
        }
  
        void Grid_Double_Tap(object sender, DevExpress.XamarinForms.DataGrid.DataGridGestureEventArgs e)
        {
            // Null items are ignored; any other item must be a WerkficheInput or the cast throws.
            if(e.Item != null)
                vm.ShowDetailView((Models.Input.WerkficheInput)e.Item);
        }
    }
}
