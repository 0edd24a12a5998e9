/*
 * Xamarin.Forms page that, when given a dossier input and navigation, builds a detail view model
 * from them and binds its XAML to it.
 */
using DormeNia.Models.Input;
using DormeNia.ViewModels;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchadedossierDetailPage : ContentPage
    {
        SchadedossierDetailViewModel vm;

        /// <summary>
        /// Sets no BindingContext, so bindings have no source and vm stays null.
        /// </summary>
        public SchadedossierDetailPage()
        {
            InitializeComponent();
        }

        public SchadedossierDetailPage(SchadedossierInput i, INavigation nav)
        {
            InitializeComponent();

            BindingContext = new SchadedossierDetailViewModel(i, nav);
            // Keeps a typed reference to the same view model that was just bound.
            vm = BindingContext as SchadedossierDetailViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();            
        }
    }
}
