// Plain stand-in of Xamarin.Forms' Android platform and Xamarin.Essentials' Android part: there is
// no renderer here, so pages live as plain Forms objects and main-thread calls run at once.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Android.Content.Context Context { get; private set; }

        public static void Init(Android.Content.Context activity, Android.OS.Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => action();
            /// <summary>
            /// Writes the URI to the console instead of opening it in a browser as the platform
            /// does.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine(uri);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            public Ticker CreateTicker() => null;
            /// <summary>
            /// Both hash methods here return their input unchanged instead of a digest.
            /// </summary>
            public string GetHash(string input) => input;
            public string GetMD5Hash(string input) => input;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => null;
            public IIsolatedStorageFile GetUserStoreForApplication() => null;
            public void QuitApplication() { }
            /// <summary>
            /// Never starts a timer, so the callback never runs, unlike the platform's repeating
            /// timer.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) { }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>Shows the app's main page: the renderer would send it appearing once it is on screen.</summary>
        protected void LoadApplication(Application application)
        {
            application.MainPage.SendAppearing();
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }
}
