// Stand-ins of what a phone's Xamarin.Forms platform (Forms.Init) and the app's platform project
// provide: device services, device info, system resources, and the app's two platform services.
using System.Reflection;
using CaltaLio.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CaltaLio.Host
{
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Phone.IsMainThread;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Phone.MainThreadQueue.Enqueue(action);

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size switch { NamedSize.Micro => 10, NamedSize.Medium => 17, NamedSize.Large => 22, _ => 14 };

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    /// <summary>
    /// Animations finish at once: each new one is run to its end on the main thread.
    /// </summary>
    class HostTicker : Ticker
    {
        public override int Insert(Func<long, bool> timeout)
        {
            var handle = base.Insert(timeout);
            Device.BeginInvokeOnMainThread(SendFinish);
            return handle;
        }

        protected override void EnableTimer() { }

        protected override void DisableTimer() { }
    }

    /// <summary>
    /// As on the phone's UI thread, what is awaited on the main thread goes on there.
    /// </summary>
    class MainThreadContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => Device.BeginInvokeOnMainThread(() => d(state));
    }

    class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Stand-in of the ad service: no ad network here, so showing an interstitial prints a line.
    /// </summary>
    class AdmobInterstitial : IAdmobInterstitial
    {
        public void Show(string adUnit) => Phone.Current.Output.WriteLine($"[interstitial ad shown: {adUnit}]");
    }

    class CloseApp : ICloseApp
    {
        void ICloseApp.CloseApp() => Phone.Current.Close();
    }
}
