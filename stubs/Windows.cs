// Stand-in for the Windows app platform, which no machine here has: only what src/ calls. Its screen is
// standard output; each input line is what the page in the WebView does.
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using static System.Environment;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls;

namespace System.Runtime.InteropServices.WindowsRuntime { }
namespace Windows.Foundation { }
namespace Windows.Foundation.Collections { }
namespace Windows.UI.Xaml.Controls.Primitives { }
namespace Windows.UI.Xaml.Input { }
namespace Windows.UI.Xaml.Media { }
namespace Windows.UI.Xaml.Navigation { }

namespace Windows.ApplicationModel.Activation
{
    /// <summary>
    /// Arguments is always empty here, while on Windows it carries the arguments the app was
    /// launched with.
    /// </summary>
    public class LaunchActivatedEventArgs { public string Arguments => ""; }
}

namespace Windows.Networking.Connectivity
{
    public static class NetworkInformation
    {
        /// <summary>
        /// Gives the first interface that is up and not loopback, or null; the Windows call returns
        /// a connection profile for internet access, not a network interface.
        /// </summary>
        public static NetworkInterface GetInternetConnectionProfile() => Array.Find(NetworkInterface.GetAllNetworkInterfaces(),
            i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }
}

namespace Windows.Storage
{
    public enum CreationCollisionOption { OpenIfExists }

    public class StorageFolder
    {
        public Task CreateFileAsync(string name, CreationCollisionOption option)
        {
            var folder = Path.Combine(GetFolderPath(SpecialFolder.LocalApplicationData, SpecialFolderOption.Create), "NorriRen", "LocalState");
            File.AppendAllText(Path.Combine(Directory.CreateDirectory(folder).FullName, name), "");
            return Task.CompletedTask;
        }
    }

    public class ApplicationData
    {
        public static ApplicationData Current { get; } = new();
        public StorageFolder LocalFolder { get; } = new();
    }
}

namespace Windows.UI.Xaml
{
    public enum Visibility { Visible, Collapsed }

    public class Window
    {
        public static Window Current { get; } = new();
        public object Content { get; set; }
        public void Activate() { }
    }

    public class Application
    {
        protected virtual void OnLaunched(LaunchActivatedEventArgs args) { }

        public static void Start(Func<object, Application> callback)
        {
            callback(null).OnLaunched(new LaunchActivatedEventArgs());
            for (string line; (line = Console.ReadLine()) != null;)
                WebView.Shown?.Do(line);
        }
    }
}

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Page { }
    public class StackPanel { }
    public class Border { }
    public class TextBlock { public string Text { set => Console.WriteLine(value); } }
    /// <summary>
    /// Only constructs the page: the parameter is ignored, nothing is shown and no bool is
    /// returned, unlike the Windows Frame.
    /// </summary>
    public class Frame { public void Navigate(Type page, object parameter) => Activator.CreateInstance(page); }
    public class WebViewNavigationStartingEventArgs { public Uri Uri { get; init; } }
    public class WebViewNavigationFailedEventArgs { }
    public class NotifyEventArgs { }
    public class WebViewPermissionRequestedEventArgs { public WebViewPermissionRequest PermissionRequest { get; init; } }
    public enum WebViewPermissionType { Geolocation, Media }
    public enum WebViewPermissionState { Unknown, Allow }

    public class WebViewPermissionRequest
    {
        public WebViewPermissionType PermissionType { get; init; }
        public WebViewPermissionState State { get; private set; }
        public void Allow() => State = WebViewPermissionState.Allow;
    }

    public class WebView
    {
        internal static WebView Shown;
        public WebView() => Shown = this;
        public event Action<WebView, WebViewPermissionRequestedEventArgs> PermissionRequested;
        public event Action<WebView, WebViewNavigationStartingEventArgs> NavigationStarting;
        public event Action<WebView, WebViewNavigationFailedEventArgs> NavigationFailed;
        public event Action<WebView, NotifyEventArgs> ScriptNotify;

        /// <summary>
        /// Only NavigationStarting is raised in this stub; NavigationFailed and ScriptNotify never
        /// fire.
        /// </summary>
        public void Navigate(Uri uri)
        {
            NavigationStarting?.Invoke(this, new WebViewNavigationStartingEventArgs { Uri = uri });
            Console.WriteLine(uri);
        }

        internal void Do(string line)
        {
            if (Uri.TryCreate(line, UriKind.Absolute, out var uri))
                Navigate(uri);
            else if (Enum.TryParse(line, out WebViewPermissionType type))
            {
                var request = new WebViewPermissionRequest { PermissionType = type };
                PermissionRequested?.Invoke(this, new WebViewPermissionRequestedEventArgs { PermissionRequest = request });
                Console.WriteLine($"{type} {request.State}");
            }
        }
    }
}
