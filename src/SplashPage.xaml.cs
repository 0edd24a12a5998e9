/*
 * Builds a splash screen with a centered logo and a caption below it, then, once shown, pulses the
 * logo and swaps the app's root page for a login page inside a styled navigation page.
 */
using System;
using Xamarin.Forms;

namespace DormeNia.Views
{
	public class SplashPage : ContentPage
    {
        Image splashImage;
        Label label;
        public SplashPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            var absoluteLayout = new AbsoluteLayout();

            //Splash Image
            splashImage = new Image
            {
                Source = "CPSveltario.png",
                WidthRequest = 400,
                HeightRequest = 200
            };

            label = new Label
            {
                Text = "Powered by RENDAREN"
            };

            //App Image
            AbsoluteLayout.SetLayoutFlags(splashImage, AbsoluteLayoutFlags.PositionProportional);
            // With PositionProportional, X and Y of .5 center the image in the layout, while
            // AutoSize keeps its requested size.
            AbsoluteLayout.SetLayoutBounds(splashImage, new Rectangle(.5, .5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //Text
            AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.PositionProportional);
            // A Y of .7 places the caption below the centered logo.
            AbsoluteLayout.SetLayoutBounds(label, new Rectangle(.5, .7, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            absoluteLayout.Children.Add(splashImage);
            absoluteLayout.Children.Add(label);

            BackgroundColor = Color.FromHex("#fff");
            Content = absoluteLayout;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Each await waits for its animation to finish, so the logo shrinks to 85% over one
            // second and grows back over another, delaying navigation by about two seconds.
            await splashImage.ScaleTo(.85, length: 1000);
            await splashImage.ScaleTo(1, length: 1000);
            // Replacing MainPage instead of pushing a page drops the splash page, so back
            // navigation cannot return to it.
            Application.Current.MainPage = new NavigationPage(new LoginPage())
            {
                BarBackgroundColor = Color.FromHex("#2791D0"),
                BarTextColor = Color.White
            };
        }
	}
}
