/*
 * Creates the application and shows the splash page first, once InitializeComponent has loaded the
 * XAML.
 */
using DormeNia.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DormeNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new SplashPage();
        }
    }
}
