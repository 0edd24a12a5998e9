using System;
using DormeNia.Models.Input;
using DormeNia.ViewModels;
using DevExpress.XamarinForms.DataGrid;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchadedossierPage : ContentPage
    {
        SchadedossierViewModel vm;
        INavigation nav;

        public SchadedossierPage()
        {
        }

        /// <summary>
        /// XAML also sets a parameterless view model as BindingContext during InitializeComponent;
        /// it is replaced here so the view model gets the navigation object.
        /// </summary>
        public SchadedossierPage(INavigation nav)
        {
            InitializeComponent();
            BindingContext = new SchadedossierViewModel(nav);
            vm = BindingContext as SchadedossierViewModel;
            this.nav = nav;
        }

        /// <summary>
        /// Bij opening van de pagina schadedossiers ophalen.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Refreshes the list every time the page reappears, including on return from the
            // detail page.
            await vm.GetSchadedossiers().ConfigureAwait(false);
        }

        /// <summary>
        /// Bij een tap op een rij van het grid, dan wordt de detailPagina geopend.
        /// </summary>
        void Grid_Double_Tap(object sender, DataGridGestureEventArgs e)
        {
            // Tapping a header or the filter row gives no item, so only data rows open details.
            if (e.Item != null) vm.ShowDetailView(((SchadedossierInput)e.Item).Nummer);
        }
    }
}
