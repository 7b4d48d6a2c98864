/*
 * Loads an embedded HTML resource into a web view while an activity indicator runs for about a
 * second, and shows an ad each time the page appears. Tapping an image opens the calculators list,
 * and the settings action opens the settings page. On Android the hardware back button is
 * intercepted and asks for confirmation before closing the app through a platform service.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using CaltaLio.Contracts;
using CaltaLio.Extensions;
using CaltaLio.Helpers;
using Xamarin.Forms;

namespace CaltaLio
{
    public partial class HtmlContentPage : ContentPage
    {
        /// <summary>
        /// The HTML is loaded later on the main thread, so the constructor returns before the content
        /// is set.
        /// </summary>
        public HtmlContentPage(string fileName)
        {
            InitializeComponent();
            Device.BeginInvokeOnMainThread(async () =>
            {
                activityIndicator.IsRunning = true;
                webView.Source = new HtmlWebViewSource
                {
                    Html = GetHtmlText(fileName),
                };
                // The indicator runs for a fixed second and is not tied to when the web view
                // finishes loading.
                await Task.Delay(1000);
                activityIndicator.IsRunning = false;
            });
        }

        protected override void OnAppearing()
        {
            AdHelper.Show();
            base.OnAppearing();
        }

        string GetHtmlText(string fileName)
        {
            var assembly = typeof(HtmlContentPage).GetTypeInfo().Assembly;
            // The file name is resolved as an embedded resource under the CaltaLio.ContentHtml
            // prefix, so it must match the resource name exactly, including case and extension.
            using (var stream = assembly.GetManifestResourceStream(string.Format("CaltaLio.ContentHtml.{0}", fileName)))
            {
                // For fileName "about.html" the resource read is
                // "CaltaLio.ContentHtml.about.html"; a name with no matching resource yields a
                // null stream, which StreamReader rejects with ArgumentNullException.
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        async void Calculators_Tapped(object sender, EventArgs e)
        {
            // The tap effect is awaited first, so its animation finishes before the next page is
            // pushed.
            await (sender as CachedImage).TapEffect();
            await Navigation.PushAsync(new CalculatorsListPage());
        }

        protected override bool OnBackButtonPressed()
        {
            if (Device.OS == TargetPlatform.Android)
            {
                // OnBackButtonPressed must return synchronously, so the awaitable dialog is queued
                // on the main thread instead of awaited here.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (await DisplayAlert("Warning", "Are you sure you want to exit the app?", "Yes", "No"))
                        DependencyService.Get<ICloseApp>().CloseApp();
                });
            }
            // Returning true on every platform consumes the back press, so the back button never
            // pops this page.
            return true;
        }
        void Settings_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(new SettingsPage());
        }
    }
}
