using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XamarinForms.DataGrid;
using System.Threading;
using DormeNia.Models;
using DormeNia.Platform;
using DormeNia.ViewModels;
using DormeNia.Views;
using Xamarin.Forms;
using Xunit;

// The app's state is static (Application.Current, settings, standard input): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DormeNia.Tests
{
    /// <summary>
    /// Starts the App on the phone stand-in as example/ does, with a settings folder of its own,
    /// and answers the phone's dialogs and camera through standard input.
    /// </summary>
    static class AppRun
    {
        static Page appeared;

        public static StringWriter Output { get; private set; }

        /// <summary>A new start of the app; the settings stay unless <paramref name="freshSettings"/>.</summary>
        public static void Start(bool freshSettings = true)
        {
            if (freshSettings)
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("dormenia-settings").FullName);
            Output = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(Output));
            Answer();
            Phone.Init();
            var app = new App();
            app.PageAppearing += (sender, page) => appeared = page is NavigationPage navigation ? navigation.CurrentPage : page;
            Phone.LoadApplication(app);
        }

        /// <summary>A start with the server's address saved, then a sign-in on the login page.</summary>
        public static MainPage SignIn(string username = "jan", string password = "garage1")
        {
            Start();
            Settings.ServerAddress = ServerRun.Address;
            var login = (LoginViewModel)Showing<LoginPage>().BindingContext;
            login.Username = username;
            login.Password = password;
            login.AuthenticateCommand.Execute(null);
            return Showing<MainPage>();
        }

        /// <summary>What the user will type into the next dialogs, one line each.</summary>
        public static void Answer(params string[] lines) =>
            Console.SetIn(TextReader.Synchronized(new StringReader(string.Join("\n", lines) + "\n")));

        public static T WaitFor<T>(Func<T> probe) where T : class
        {
            for (var deadline = DateTime.Now.AddSeconds(15); DateTime.Now < deadline; Thread.Sleep(20))
            {
                if (probe() is T found)
                    return found;
            }
            throw new TimeoutException("The app did not get there; it printed:\n" + Output);
        }

        public static void WaitUntil(Func<bool> condition) => WaitFor(() => condition() ? "" : null);

        /// <summary>A finger on the menu's tile with that caption, in that section.</summary>
        public static void TapTile(MainPage menu, string section, string caption)
        {
            var grid = Phone.Descendants(menu).OfType<Grid>().First(g => g.Children.OfType<Label>().Any(l => l.Text == section));
            Phone.Tap(grid.Children.OfType<StackLayout>().First(tile => tile.Children.OfType<Label>().Any(l => l.Text == caption)));
        }

        /// <summary>The grid's rows, each the texts of its cells, once the overview has loaded.</summary>
        public static List<string[]> Rows(Page overview)
        {
            WaitUntil(() => !((BaseViewModel)overview.BindingContext).IsLoading);
            var grid = Phone.Descendants(overview).OfType<DataGridView>().Single();
            return ((StackLayout)grid.Content).Children.Select(row => ((StackLayout)row).Children.Select(cell => ((Label)cell).Text).ToArray()).ToList();
        }

        /// <summary>A finger on the grid's row that shows that text.</summary>
        public static void TapRow(Page overview, string text)
        {
            var grid = Phone.Descendants(overview).OfType<DataGridView>().Single();
            Phone.Tap(((StackLayout)grid.Content).Children.First(row => ((StackLayout)row).Children.Any(cell => ((Label)cell).Text == text)));
        }

        /// <summary>Adds the photos at those paths through the camera (an empty one cancels), then uploads them.</summary>
        public static void AddPhotosAndUpload<T>(PhotoViewModel<T> detail, params string[] photos)
        {
            Answer(photos);
            foreach (var photo in photos)
                detail.AddPhotoCommand.Execute(null);
            detail.SaveCommand.Execute(null);
            Showing<Success>();
        }

        /// <summary>A picture file with that content.</summary>
        public static string Picture(string content)
        {
            var path = Path.Combine(Directory.CreateTempSubdirectory("dormenia-picture").FullName, "foto.jpg");
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>Waits for a page of type T on the screen, once it has appeared.</summary>
        public static T Showing<T>() where T : Page => WaitFor(() => appeared == Phone.CurrentPage ? appeared as T : null);
    }
}
