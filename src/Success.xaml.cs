/*
 * Shows a page built from its compiled XAML, with the navigation bar hidden, and keeps the
 * navigation object passed to its constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Success : ContentPage
    {
        /// <summary>
        /// Stored but not used.
        /// </summary>
        private INavigation _navigation;
        public Success(INavigation navigation)
        {
            InitializeComponent();
            _navigation = navigation;
            // The bar is hidden only while this page is shown.
            NavigationPage.SetHasNavigationBar(this, false);
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
