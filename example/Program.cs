// The start: the phone's part, played by the stand-in in stubs/Platform, around the real App.
// Each line of standard input is what a finger does on the screen; dialogs and the camera read
// their answers from the lines after it:
//   tap TEXT            a button, toolbar item, tile or grid row that shows TEXT
//   tap SECTION/TEXT    the same, inside the part of the page that shows the title SECTION
//   toolbar N           the Nth toolbar item (for those with an icon only)
//   type N TEXT         TEXT into the Nth entry of the page
//   back                the phone's back button
//   show                prints what the page shows
using System;
using System.Linq;
using System.Threading;
using DormeNia;
using DormeNia.Platform;
using Xamarin.Forms;

Phone.Init();
Phone.LoadApplication(new App());

string line;
while ((line = ReadCommand()) != null)
{
    var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    var rest = line.Substring(words[0].Length).Trim();
    var page = Phone.CurrentPage;
    var visible = Phone.Descendants(page).ToList();
    switch (words[0])
    {
        case "tap":
            Tap(page, visible, rest);
            break;
        case "toolbar":
            ((IMenuItemController)page.ToolbarItems[int.Parse(rest) - 1]).Activate();
            break;
        case "type":
            visible.OfType<Entry>().Where(e => e.IsEnabled).ElementAt(int.Parse(words[1]) - 1).Text = words.Length > 2 ? words[2] : "";
            break;
        case "back":
            if (!page.SendBackButtonPressed())
                _ = page.Navigation.PopAsync();
            break;
        case "show":
            foreach (var element in visible)
            {
                var text = element switch
                {
                    Entry entry => $"[entry] {entry.Text}",
                    Button button => $"[{button.Text}]" + (button.IsEnabled ? "" : " (disabled)"),
                    Label label => label.Text,
                    _ => null,
                };
                if (!string.IsNullOrEmpty(text))
                    Console.WriteLine("  " + text);
            }
            break;
        default:
            Console.WriteLine($"? {line}");
            break;
    }
}

// Waits until no server call runs and no dialog waits, then reads the next touch.
static string ReadCommand()
{
    for (var quiet = 0; quiet < 2; )
    {
        Thread.Sleep(150);
        var vm = Phone.CurrentPage?.BindingContext;
        var loading = vm?.GetType().GetProperty("IsLoading")?.GetValue(vm) is true;
        quiet = loading || Phone.OpenDialogs > 0 ? 0 : quiet + 1;
    }
    return Console.ReadLine();
}

static void Tap(Page page, System.Collections.Generic.List<Element> visible, string text)
{
    var parts = text.Split('/', 2);
    var caption = parts[parts.Length - 1];
    var item = page.ToolbarItems.FirstOrDefault(t => t.Text == caption);
    if (item != null)
    {
        ((IMenuItemController)item).Activate();
        return;
    }
    // With a section, only what stands beside the label that shows the section's title.
    if (parts.Length == 2)
        visible = visible.Where(e => (e as Label)?.Text == parts[0]).Take(1).SelectMany(l => Phone.Descendants(l.Parent)).ToList();
    foreach (var element in visible.Where(e => (e as Label)?.Text == caption || (e as Button)?.Text == caption))
    {
        if (element is Button button)
        {
            if (button.IsEnabled)
                ((IButtonController)button).SendClicked();
            else
                Console.WriteLine($"[{caption}] is disabled");
            return;
        }
        for (var parent = element; parent != null && parent != page; parent = parent.Parent)
        {
            if (parent is View view && view.GestureRecognizers.Count > 0)
            {
                Phone.Tap(view);
                return;
            }
        }
    }
    Console.WriteLine($"? nothing to tap: {text}");
}
