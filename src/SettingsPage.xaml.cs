using DormeNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DormeNia.Views {
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage {
        
        private SettingsViewModel vm;
        
        private INavigation nav;
        
        public SettingsPage() {
        }
        
        /// <summary>
        /// The view model gets the same navigation, so its Save can pop this page.
        /// </summary>
        public SettingsPage(INavigation nav) {
            InitializeComponent();
            BindingContext = new SettingsViewModel(nav);
            vm = BindingContext as SettingsViewModel;
            this.nav = nav;
        }
    }
}
