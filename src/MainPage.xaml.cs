/*
 * Hosts the kiosk web portal in a WebView and turns certain navigations into marker files in the
 * app's local data folder. The constructor starts a retry loop that checks every two seconds for
 * an internet connection profile. Until one appears, the loop shows a message on the page; once
 * one exists, it navigates to the portal address a single time. After that, each navigation start
 * is scanned for four keywords in its URI, and each keyword found creates its own marker file.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using Windows.Storage;
using Windows.Networking.Connectivity;

namespace NorriRen
{
    public sealed partial class MainPage : Page
    {
        String sAppUri = "https://kiosk.example/portal/index.php?main_section=kiosk_start";

        public MainPage()
        {
            this.InitializeComponent();

            // Awaits between tries, freeing the UI thread.
            Connect();
            // Loops until a connection profile is found; the constructor returns at the first
            // await, so the page shows while tries continue.
            async void Connect()
            {
                while (true)
                {
                    try
                    {
                        var profile = NetworkInformation.GetInternetConnectionProfile();
                        // A null profile means no internet connection profile is available, so the
                        // loop waits two seconds and tries again.
                        if (profile == null)
                        {
                            greetingOutput.Text = "Cannot Connect. Either there is a problem with this Kiosk's Internet Connection or NorriRen Server Is Down.";
                        }
                        else
                        {
                            Uri oUri = new Uri(sAppUri);
                            try
                            {
                                webView1.Navigate(oUri);
                            }
                            catch (Exception ex)
                            {
                                greetingOutput.Text = "Unexpected exception occured " + ex.ToString();
                            }
                            // Leaves the loop after one navigation attempt, even when Navigate
                            // threw.
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from reading the profile or building the Uri land here, and the
                        // loop retries after the delay.
                        greetingOutput.Text = "Unexpected exception occured " + ex.ToString();
                    }

                    await Task.Delay(2000);
                }
            }
        }

        private void WebView_PermissionRequested(WebView sender, WebViewPermissionRequestedEventArgs args)
        {
            // Request is For Media
            if (args.PermissionRequest.PermissionType == WebViewPermissionType.Media)
            {
                // Only media requests, such as camera or microphone, are granted; other permission
                // types are not answered here.
                args.PermissionRequest.Allow();
            }
        }

        private void WebView_NavigationStarting(WebView sender, WebViewNavigationStartingEventArgs args)
        {
            // IndexOf searches the whole URI text case-sensitively, so a keyword anywhere in the
            // path or query counts; -1 means absent.
            int nIndex = args.Uri.ToString().IndexOf("kiosk_cc_swipe");
            int nIndexReceipt = args.Uri.ToString().IndexOf("kiosk_print_receipt");
            int nIndexCC = args.Uri.ToString().IndexOf("cancelcc");
            int nIndexlabel = args.Uri.ToString().IndexOf("kiosk_print_label");

            // The checks are independent: a URI containing both kiosk_cc_swipe and cancelcc
            // creates two marker files.
            if (nIndex != -1)
            {
                CreateCCSwipeIndicatorFile();
            }

            if (nIndexReceipt != -1)
            {
                CreateKioskReceiptIndicatorFile();
            }

            if (nIndexCC != -1)
            {
                CreateKioskCancelCCPaymentIndicatorFile();
            }

            if (nIndexlabel != -1)
            {
                CreateKioskLabelIndicatorFile();
            }
        }

        private void WebView_NavigationFailed(object sender, WebViewNavigationFailedEventArgs args)
        {
        }

        private void WebView_ScriptNotify(object sender, NotifyEventArgs e)
        {
        }

        private async void CreateCCSwipeIndicatorFile()
        {
            // OpenIfExists keeps an existing marker instead of failing, so repeated navigations
            // leave one empty file whose name alone carries the signal.
            await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync("kiosk_needs_cc_swipe.txt", Windows.Storage.CreationCollisionOption.OpenIfExists);
        }

        private async void CreateKioskReceiptIndicatorFile()
        {
            await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync("kiosk_needs_receipt_printed.txt", Windows.Storage.CreationCollisionOption.OpenIfExists);
        }

        private async void CreateKioskCancelCCPaymentIndicatorFile()
        {
            await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync("kiosk_cc_payment_cancelled.txt", Windows.Storage.CreationCollisionOption.OpenIfExists);
        }

        private async void CreateKioskLabelIndicatorFile()
        {
            await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync("kiosk_needs_label_printed.txt", Windows.Storage.CreationCollisionOption.OpenIfExists);
        }
    }
}
