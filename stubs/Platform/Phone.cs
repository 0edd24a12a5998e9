// Stand-in for the phone: what the Android or iOS platform of Xamarin.Forms does for the app. It shows
// pages (sending Appearing and Disappearing), answers dialogs from standard input, and passes on taps.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using DormeNia.Services;

namespace DormeNia.Platform
{
    public static class Phone
    {
        static readonly object subscriber = new object();
        static bool initialized;

        /// <summary>The number of dialogs waiting for their answer.</summary>
        public static int OpenDialogs { get; private set; }

        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IPhotoService, Camera>();
            if (initialized)
                return;
            initialized = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, args) =>
            {
                Console.WriteLine($"[alert] {args.Title}: {args.Message} [{args.Accept ?? args.Cancel}]" + (args.Accept == null ? "" : $" [{args.Cancel}]"));
                args.SetResult(args.Accept != null && Answer() == args.Accept);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (page, args) =>
            {
                Console.WriteLine($"[prompt] {args.Title}: {args.Message}");
                var text = Answer();
                args.SetResult(string.IsNullOrEmpty(text) ? null : text);
            });
        }

        static string Answer()
        {
            OpenDialogs++;
            try
            {
                return Console.In.ReadLine()?.Trim();
            }
            finally
            {
                OpenDialogs--;
            }
        }

        public static void LoadApplication(Application app)
        {
            Application.Current = app;
            app.PropertyChanging += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    app.MainPage?.SendDisappearing();
            };
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(app.MainPage);
            };
            Show(app.MainPage);
        }

        static void Show(Page page)
        {
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += (s, e) =>
                {
                    var stack = navigation.Navigation.NavigationStack;
                    stack[stack.Count - 2].SendDisappearing();
                    Appear(e.Page);
                };
                navigation.Popped += (s, e) =>
                {
                    e.Page.SendDisappearing();
                    Appear(navigation.CurrentPage);
                };
            }
            Appear(page);
        }

        /// <summary>Puts the page on the screen (so its dialogs show), prints it, and tells it that it appears.</summary>
        static void Appear(Page page)
        {
            var shown = page is NavigationPage navigation ? navigation.CurrentPage : page;
            page.IsPlatformEnabled = shown.IsPlatformEnabled = true;
            Console.WriteLine($"[page] {(string.IsNullOrEmpty(shown.Title) ? shown.GetType().Name : shown.Title)}");
            page.SendAppearing();
        }

        /// <summary>The page on the screen.</summary>
        public static Page CurrentPage => Application.Current.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.Current.MainPage;

        /// <summary>Every element below the given one, the invisible ones left out.</summary>
        public static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren
                .Where(child => !(child is VisualElement visual) || visual.IsVisible)
                .SelectMany(child => new[] { child }.Concat(Descendants(child)));

        /// <summary>A finger on a view: its tap gestures fire.</summary>
        public static void Tap(View view)
        {
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                tap.SendTapped(view);
        }
    }
}
