// Stand-in of the phone: sets Xamarin.Forms up as a platform's Forms.Init would, starts the App,
// sends Appearing and Disappearing as a renderer does, shows alerts and prints the screen as text.
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Net;
using System.Text.RegularExpressions;
using CaltaLio.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CaltaLio.Host
{
    public class Phone
    {
        internal static readonly ConcurrentQueue<Action> MainThreadQueue = new ConcurrentQueue<Action>();

        static int mainThread;

        internal static Phone Current { get; private set; }

        internal static bool IsMainThread => Environment.CurrentManagedThreadId == mainThread;

        readonly List<string> screen = new List<string>();
        readonly Dictionary<string, Action> taps = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<Element> watched = new HashSet<Element>();
        AlertArguments alert;
        Page shown;
        bool busy;

        static Phone()
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IAdmobInterstitial>(new AdmobInterstitial());
            DependencyService.RegisterSingleton<ICloseApp>(new CloseApp());
            // Unlike a real phone, where an alert opens as a native dialog, the alert is only
            // stored here and printed with the screen; a newer alert replaces an older one that is
            // still unanswered.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Phone), Page.AlertSignalName, (page, args) => Current.alert = args);
        }

        public Phone(TextWriter output)
        {
            Output = output;
            mainThread = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            MainThreadQueue.Clear();
            Current = this;
            App = new App();
            Show();
        }

        public TextWriter Output { get; }

        public App App { get; }

        public bool Closed { get; private set; }

        /// <summary>
        /// The page the user sees, leaving the flyout aside.
        /// </summary>
        public Page OnScreen => Leaf(App.MainPage);

        public void Run(string command)
        {
            var words = command.Split(' ', 2);
            var text = words.Length > 1 ? words[1].Trim() : "";
            var error = words[0] switch
            {
                "menu" => Do(() => ((FlyoutPage)App.MainPage).IsPresented = true),
                "tap" => taps.TryGetValue(text, out var tap) ? Do(tap) : $"Nothing to tap is shown as \"{text}\".",
                "type" => Type(text),
                "back" => Do(Back),
                _ => $"Unknown command \"{command}\": menu, tap TEXT, type PLACEHOLDER = TEXT, back, quit.",
            };
            if (error != null)
                Output.WriteLine(error);
            if (!Closed)
                Show();
        }

        public void Close()
        {
            Output.WriteLine("The app closed.");
            Closed = true;
        }

        static string Do(Action action)
        {
            action();
            return null;
        }

        /// <summary>
        /// As on Android, back first closes an open flyout; when the app doesn't handle it, the
        /// activity finishes and the app closes.
        /// </summary>
        void Back()
        {
            if (App.MainPage is FlyoutPage flyout && flyout.IsPresented)
                flyout.IsPresented = false;
            else if (!App.MainPage.SendBackButtonPressed())
                Close();
        }

        string Type(string text)
        {
            var parts = text.Split('=', 2);
            if (parts.Length < 2 || !entries.TryGetValue(parts[0].Trim(), out var entry))
                return $"No entry is shown as \"{parts[0].Trim()}\".";
            entry.Text = parts[1].Trim();
            return null;
        }

        static Page Leaf(Page page)
        {
            // Modal pages are not looked at, unlike a real phone, where a pushed modal page covers
            // MainPage and is what the user sees.
            if (page is FlyoutPage flyout)
                return Leaf(flyout.Detail);
            return page is NavigationPage navigation ? Leaf(navigation.CurrentPage) : page;
        }

        /// <summary>
        /// Runs what waits for the main thread until the screen has settled (a few seconds at most),
        /// prints it, then tells a page that has come on screen, and the one it replaced.
        /// </summary>
        void Show()
        {
            var until = DateTime.Now.AddSeconds(5);
            while (true)
            {
                while (MainThreadQueue.TryDequeue(out var action))
                    action();
                if (Closed)
                    return;
                Render();
                if (!busy || DateTime.Now > until)
                    break;
                Thread.Sleep(20);
            }
            foreach (var line in screen)
                Output.WriteLine(line);

            var page = OnScreen;
            if (page == shown)
                return;
            shown?.SendDisappearing();
            shown = page;
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        void Render()
        {
            screen.Clear();
            taps.Clear();
            entries.Clear();
            busy = false;
            var page = App.MainPage is FlyoutPage flyout && flyout.IsPresented ? flyout.Flyout : OnScreen;
            screen.Add($"=== {page.Title} ===");
            foreach (var item in page.ToolbarItems)
            {
                screen.Add($"toolbar: [{item.Text}]");
                taps[item.Text] = ((IMenuItemController)item).Activate;
            }
            Walk(page, screen);
            if (alert == null)
                return;

            var answered = alert;
            screen.Add($"alert: {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}]");
            taps.Clear();
            taps[alert.Accept] = () => Answer(answered, true);
            taps[alert.Cancel] = () => Answer(answered, false);
        }

        void Answer(AlertArguments answered, bool result)
        {
            alert = null;
            answered.SetResult(result);
        }

        /// <summary>
        /// As a native view belongs to the main thread, a shown element that changes on another
        /// thread fails, and the host says so.
        /// </summary>
        void Touched(object sender, PropertyChangedEventArgs e)
        {
            // On Android a native view throws when it is changed off its UI thread; here the
            // change goes through, and only an error line is printed later, from the main-thread
            // queue.
            if (!IsMainThread)
                MainThreadQueue.Enqueue(() => Output.WriteLine($"error: {sender.GetType().Name}.{e.PropertyName} changed off the main thread."));
        }

        void Walk(Element element, List<string> lines)
        {
            if (watched.Add(element))
                element.PropertyChanged += Touched;
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    lines.Add(label.Text);
                    break;
                case Entry entry:
                    lines.Add($"{entry.Placeholder} = {entry.Text}");
                    entries[entry.Placeholder] = entry;
                    break;
                case Button button:
                    lines.Add($"[{button.Text}]");
                    taps[button.Text] = button.SendClicked;
                    break;
                case ListView list:
                    for (var i = 0; i < list.TemplatedItems.Count; i++)
                    {
                        var (row, index) = (list.TemplatedItems[i], i);
                        // A row that is neither a TextCell nor a ViewCell, such as a SwitchCell,
                        // fails this cast, though a real ListView shows it.
                        var text = row is TextCell textCell ? textCell.Text : RowText((ViewCell)row);
                        lines.Add("- " + text);
                        taps[text.Trim()] = () => list.NotifyRowTapped(index, row);
                    }
                    break;
                case WebView web:
                    var html = (web.Source as HtmlWebViewSource)?.Html;
                    // Only inline HTML is read: a WebView given a URL is never loaded and keeps
                    // the screen busy until the wait runs out, whereas a real WebView fetches the
                    // page.
                    busy |= html == null;
                    foreach (var line in Regex.Replace(html ?? "", "<[^>]*>", "\t").Split('\n'))
                    {
                        var parts = line.Split('\t').Select(part => WebUtility.HtmlDecode(part).Trim()).Where(part => part.Length > 0);
                        if (parts.Any())
                            lines.Add(string.Join(" | ", parts));
                    }
                    break;
                case ActivityIndicator indicator:
                    busy |= indicator.IsRunning;
                    break;
                case Image image when image.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer gesture:
                    lines.Add($"({image.StyleId})");
                    taps[image.StyleId] = () => gesture.SendTapped(image);
                    break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren)
                        Walk(child, lines);
                    break;
            }
        }

        string RowText(ViewCell cell)
        {
            var parts = new List<string>();
            Walk(cell.View, parts);
            return string.Join(" ", parts);
        }
    }
}
