/*
 * Builds the home screen in code: a toolbar with settings and logout, three sections each holding
 * an entry tile and an overview tile, and a loading spinner over a scroll view. Entry tiles run
 * view-model commands bound by name, while overview tiles and toolbar items push pages onto the
 * navigation stack. Two sections show only when the view model's matching licence flag is true,
 * and the spinner follows its loading flag.
 */
using DormeNia.Models;
using DormeNia.ViewModels;

using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DormeNia.Services;

namespace DormeNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPage : ContentPage
    {
        MainViewModel vm;

        public MainPage()
        {
            InitializeComponent();

            Title = "Home";
            NavigationPage.SetHasNavigationBar(this, true);

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            System.Diagnostics.Debug.WriteLine($"{this.GetType().Name} OnAppearing");

            // A new view model replaces the one set in InitializeComponent on every appearance, so
            // all bindings re-resolve against it.
            BindingContext = new MainViewModel(Navigation);

            vm = BindingContext as MainViewModel;
        }

        async void VoertuigOverzicht_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new VoertuigPage(Navigation));
      
        }

        async void WerkficheOverzicht_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new WerkfichePage(Navigation));

        }

        async void SchadedossierOverzicht_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new SchadedossierPage(Navigation));

        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
          
        }

        async void Settings_Activated(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new SettingsPage(Navigation));
        }

        /// <summary>
        /// The confirmation dialog is UI work, so it is marshalled onto the main thread.
        /// </summary>
        void Logout_Activated(System.Object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
    
                var result = await this.DisplayAlert("Sign out?", "Weet je zeker dat je wilt uitloggen?", "Ja", "Nee");

                if(result)
                {

                    TokenService.RemoveTokens();

                    // Setting a new root, rather than pushing, drops this page from the navigation
                    // stack, so back navigation cannot return here.
                    Application.Current.MainPage = new NavigationPage(new LoginPage())
                                                    { BarBackgroundColor = Color.FromHex("#2791D0"), BarTextColor = Color.White };
                }
            });


        }

        /// <summary>
        /// Sets a first view model so bindings have a source before OnAppearing. The spinner is
        /// added to the AbsoluteLayout after the scroll view, so it draws on top and is centred.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.White;
            Title = "Home";

            ToolbarItems.Add(CreateToolbarItem("Settings", "\uF013", Settings_Activated));
            ToolbarItems.Add(CreateToolbarItem("Logout", "\uF011", Logout_Activated));

            BindingContext = new MainViewModel();

            var content = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(20)
            };

            // Vehicles
            var voertuigGrid = CreateSectionGrid("Voertuig", new Thickness(0, 0, 0, 10));

            var voertuigIngave = CreateTile(0, "\uF1B9", "INGAVE", new Thickness(5));
            voertuigIngave.GestureRecognizers.Add(CreateCommandTap("VoertuigManualCommand"));
            voertuigGrid.Children.Add(voertuigIngave);

            var voertuigOverzicht = CreateTile(1, "\uF0CA", "OVERZICHT", new Thickness(5));
            voertuigOverzicht.GestureRecognizers.Add(CreateEventTap(VoertuigOverzicht_Clicked));
            voertuigGrid.Children.Add(voertuigOverzicht);

            content.Children.Add(voertuigGrid);

            // Work orders
            var werkficheGrid = CreateSectionGrid("Werkfiche", new Thickness(0, 20, 0, 10));
            werkficheGrid.SetBinding(IsVisibleProperty, "LicentieGarage");

            var werkficheIngave = CreateTile(0, "\uF15B", "INGAVE", new Thickness(5));
            werkficheIngave.GestureRecognizers.Add(CreateCommandTap("WerkficheManualCommand"));
            werkficheGrid.Children.Add(werkficheIngave);

            var werkficheOverzicht = CreateTile(1, "\uF0CB", "OVERZICHT", new Thickness(5));
            werkficheOverzicht.GestureRecognizers.Add(CreateEventTap(WerkficheOverzicht_Clicked));
            werkficheGrid.Children.Add(werkficheOverzicht);

            content.Children.Add(werkficheGrid);

            // Damage files
            var schadedossierGrid = CreateSectionGrid("Schadedossier", new Thickness(0, 20, 0, 10));
            schadedossierGrid.SetBinding(IsVisibleProperty, "LicentieCarosserie");

            var schadedossierIngave = CreateTile(0, "\uF0AD", "INGAVE", new Thickness(5));
            schadedossierIngave.GestureRecognizers.Add(CreateCommandTap("SchadedossierManualCommand"));
            schadedossierGrid.Children.Add(schadedossierIngave);

            var schadedossierOverzicht = CreateTile(1, "\uF03A", "OVERZICHT", new Thickness(30, 5, 30, 5));
            schadedossierOverzicht.Margin = new Thickness(0, 0, 0, 20);
            schadedossierOverzicht.GestureRecognizers.Add(CreateEventTap(SchadedossierOverzicht_Clicked));
            schadedossierGrid.Children.Add(schadedossierOverzicht);

            content.Children.Add(schadedossierGrid);

            var scrollView = new ScrollView
            {
                Content = content
            };
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0, 1, 1, 1));

            var loadingIndicator = new ActivityIndicator
            {
                IsEnabled = true,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Color = Resource<Color>("AppPrimaryColor"),
                HeightRequest = 80,
                WidthRequest = 80
            };
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            loadingIndicator.SetBinding(IsVisibleProperty, "IsLoading");
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var root = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            root.Children.Add(scrollView);
            root.Children.Add(loadingIndicator);

            Content = root;
        }

        /// <summary>
        /// The cast fails at runtime if the stored value is not a T.
        /// </summary>
        static T Resource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// The icon is a font glyph drawn with the "FontAwesome" resource font.
        /// </summary>
        static ToolbarItem CreateToolbarItem(string text, string glyph, EventHandler activated)
        {
            var item = new ToolbarItem
            {
                Text = text,
                IconImageSource = new FontImageSource
                {
                    FontFamily = Resource<string>("FontAwesome"),
                    Glyph = glyph,
                    Size = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                }
            };
            item.Activated += activated;
            return item;
        }

        /// <summary>
        /// Row 0 holds the title and row 1 the tiles; two Star columns give each tile half the
        /// width.
        /// </summary>
        static Grid CreateSectionGrid(string title, Thickness titlePadding)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var header = new Label
            {
                Text = title,
                FontFamily = Resource<string>("FontAwesome"),
                FontSize = 24,
                Padding = titlePadding,
                TextColor = Resource<Color>("AppPrimaryColor")
            };
            Grid.SetRow(header, 0);
            Grid.SetColumn(header, 0);
            // The title spans both tile columns.
            Grid.SetColumnSpan(header, 2);
            grid.Children.Add(header);

            return grid;
        }

        /// <summary>
        /// Places the tile in row 1 at the given column, 0 for left and 1 for right; the caller
        /// adds it and attaches the tap.
        /// </summary>
        static StackLayout CreateTile(int column, string glyph, string caption, Thickness captionPadding)
        {
            var tile = new StackLayout
            {
                BackgroundColor = Resource<Color>("MainColor1"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 150
            };
            Grid.SetRow(tile, 1);
            Grid.SetColumn(tile, column);

            tile.Children.Add(new Label
            {
                BackgroundColor = Resource<Color>("MainColor1"),
                TextColor = Resource<Color>("AppPrimaryColor"),
                Text = glyph,
                FontFamily = Resource<string>("FontAwesome"),
                FontSize = 40,
                Padding = new Thickness(5, 20, 5, 20),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });

            tile.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = caption,
                Padding = captionPadding,
                BackgroundColor = Resource<Color>("AppPrimaryColor"),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center
            });

            return tile;
        }

        /// <summary>
        /// The command resolves by path against the inherited BindingContext, so it follows
        /// whichever view model OnAppearing set.
        /// </summary>
        static TapGestureRecognizer CreateCommandTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        /// <summary>
        /// Taps call the handler directly rather than a view-model command.
        /// </summary>
        static TapGestureRecognizer CreateEventTap(EventHandler tapped)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            return tap;
        }
    }
}
