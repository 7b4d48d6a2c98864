using System.Globalization;
using CaltaLio.Helpers;
using CaltaLio.Host;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms keeps static state (the platform, DependencyService), so one phone at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaltaLio.Tests
{
    /// <summary>
    /// Each test starts the App on the host's phone and uses it as a person would, by the host's
    /// commands, reading the screen that each command prints.
    /// </summary>
    public class AppTests
    {
        static readonly string AdLine = $"[interstitial ad shown: {AdHelper.InterstitialAdUnit}]";

        readonly StringWriter output = new StringWriter();
        readonly Phone phone;

        public AppTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            phone = new Phone(output);
        }

        /// <summary>
        /// Runs the commands and returns the lines that the last one printed.
        /// </summary>
        string[] Run(params string[] commands)
        {
            foreach (var command in commands)
            {
                output.GetStringBuilder().Clear();
                phone.Run(command);
            }
            return output.ToString().Split(Environment.NewLine);
        }

        [Fact]
        public void StartsWithTheMenuOfChartsAndTheFirstChart()
        {
            var chart = Assert.IsType<HtmlContentPage>(Assert.Single(((MainPage)phone.App.MainPage).Detail.Navigation.NavigationStack));
            Assert.Same(chart, phone.OnScreen);

            var rows = Run("menu").Where(line => line.StartsWith("- ")).Select(line => line.Substring(2));
            Assert.Equal(new[]
            {
                "Suggested Quilt Sizes", "Standard Batting Sizes", "Seam Allowances", "Metric Conversion Formulas",
                "Yardage to Decimals/Inches", "Inches to Millimeters/Centimeters", "Yards to Centimeters",
                "Standard Sizes of Precut Fabrics", "Diagonal Measurements of Squares",
                "Number of Squares Cut from Yardage", "Charm Chart", "Strips Per Yard",
            }, rows);
        }

        [Fact]
        public void EachMenuEntryShowsItsChart()
        {
            foreach (var item in MenuItems.Items)
            {
                Run("menu", "tap " + item.Title);
                var html = ((HtmlWebViewSource)phone.OnScreen.FindByName<WebView>("webView").Source).Html;
                Assert.Contains($"<h1>{item.Title}</h1>", html);
            }
        }

        [Fact]
        public void EachAppearanceOfAPageShowsAnInterstitial()
        {
            Assert.Single(output.ToString().Split(Environment.NewLine), AdLine);
            Run("tap Settings");
            Assert.Contains(AdLine, Run("back"));
        }
    }
}
