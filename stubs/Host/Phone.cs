// Stand-in for the phone: does the platform's part for Xamarin.Forms, starts the app's own App,
// prints the top page as text and takes typed taps. Nothing is rendered and no ad is loaded:
// the banner is one line with its ad unit id.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Al_Fanoos.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Al_Fanoos.Host
{
    public class Phone
    {
        public App App { get; }

        public Phone()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            App = new App();
            App.MainPage.SendAppearing();
        }

        public Page TopPage =>
            App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage.Navigation.NavigationStack.Last();

        public string Screen()
        {
            var text = new StringBuilder().AppendLine("[" + TopPage.GetType().Name + "]");
            Print(TopPage, text);
            return text.ToString();
        }

        static void Print(Element element, StringBuilder text)
        {
            if (element is Label label)
                text.AppendLine(label.Text);
            else if (element is Image image)
                text.AppendLine("image: " + ((FileImageSource)image.Source).File);
            else if (element is AdmobControl ad)
                text.AppendLine("ad banner: " + ad.AdUnitId);
            foreach (var child in ((IElementController)element).LogicalChildren)
                Print(child, text);
        }

        public void Tap(string name)
        {
            var view = TopPage.FindByName<View>(name);
            if (view == null)
                return; // not on the top page: as on a phone, the tap hits nothing
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(view);
        }

        public void Back() => App.MainPage.Navigation.PopModalAsync();

        public void Quit() => App.MainPage.SendDisappearing();

        public static void Main(string[] args)
        {
            Flashlight.DeviceHasTorch = !args.Contains("--no-torch");
            var phone = new Phone();
            Console.Write(phone.Screen());
            for (var line = Console.ReadLine(); line != null && line != "quit"; line = Console.ReadLine())
            {
                if (line.StartsWith("tap "))
                    phone.Tap(line.Substring(4));
                else if (line == "back")
                    phone.Back();
                Console.Write(phone.Screen());
            }
            phone.Quit();
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Returns an empty dictionary, where a real Xamarin.Forms platform fills it with its
        /// system styles, so those style keys find nothing here.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // One thread, no screen: work for the main thread runs at once, sizes are fixed.
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public string RuntimePlatform => "Host";
        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// Every view measures as zero by zero here, where a platform renderer measures its native
        /// control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        /// <summary>
        /// Tickers (and so animations), timers, hashing, streams, isolated storage, opening URIs
        /// and quitting all throw here, where a platform implements them.
        /// </summary>
        public Ticker CreateTicker() => throw new NotImplementedException();
        public string GetHash(string input) => throw new NotImplementedException();
        public string GetMD5Hash(string input) => throw new NotImplementedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotImplementedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotImplementedException();
        public void OpenUriAction(Uri uri) => throw new NotImplementedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotImplementedException();
        public void QuitApplication() => throw new NotImplementedException();
    }
}
