using CaltaLio.Contracts;
using Xamarin.Forms;

namespace CaltaLio.Helpers
{
    public static class AdHelper
    {
        /// <summary>
        /// AdMob's published sample interstitial unit; the app's own unit is not in the sources.
        /// </summary>
        public const string InterstitialAdUnit = "ca-app-pub-3940256099942544/1033173712";

        public static void Show()
        {
            DependencyService.Get<IAdmobInterstitial>().Show(InterstitialAdUnit);
        }
    }
}
