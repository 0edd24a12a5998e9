namespace DormeNia.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SettingsPage : global::Xamarin.Forms.ContentPage {
        
        private global::DormeNia.ViewModels.SettingsViewModel vm;
        
        private global::Xamarin.Forms.INavigation nav;
        
        public SettingsPage() {
        }
        
        public SettingsPage(global::Xamarin.Forms.INavigation nav) {
            this.InitializeComponent();
            this.BindingContext = new DormeNia.ViewModels.SettingsViewModel(nav);
            this.vm = this.BindingContext as global::DormeNia.ViewModels.SettingsViewModel;
            this.nav = nav;
        }
    }
}
