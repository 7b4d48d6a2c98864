/*
 * Tests the app end to end with a fresh host Phone over a StringWriter for each test. Run clears
 * that writer before each command, so its result holds only the last command's screen, while
 * output read before any Run still holds the startup screen. The tests cover the start menu, each
 * chart's HTML, the four calculators with bad input, Settings, the exit alert and the interstitial
 * ads.
 */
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
        /// <summary>
        /// The whole line the host prints for the app's ad unit, so ad checks match complete lines.
        /// </summary>
        static readonly string AdLine = $"[interstitial ad shown: {AdHelper.InterstitialAdUnit}]";

        readonly StringWriter output = new StringWriter();
        readonly Phone phone;

        public AppTests()
        {
            // Results such as 24.50" are compared as text, so the culture is fixed before the app
            // starts.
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
                // With the earlier screens dropped, the split also leaves an empty string after
                // the final newline.
                output.GetStringBuilder().Clear();
                phone.Run(command);
            }
            return output.ToString().Split(Environment.NewLine);
        }

        [Fact]
        public void StartsWithTheMenuOfChartsAndTheFirstChart()
        {
            // At start the detail stack holds exactly one chart, which is on screen, and startup
            // printed no off-thread error.
            var chart = Assert.IsType<HtmlContentPage>(Assert.Single(((MainPage)phone.App.MainPage).Detail.Navigation.NavigationStack));
            Assert.Same(chart, phone.OnScreen);
            Assert.DoesNotContain("error:", output.ToString());

            // Menu rows print as "- " plus their title; the prefix is cut so the titles compare in
            // order.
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
            // The menu is reopened for each chart, and each chart's HTML must carry its title as
            // the h1.
            foreach (var item in MenuItems.Items)
            {
                Run("menu", "tap " + item.Title);
                var html = ((HtmlWebViewSource)phone.OnScreen.FindByName<WebView>("webView").Source).Html;
                Assert.Contains($"<h1>{item.Title}</h1>", html);
            }
        }

        /// <summary>
        /// Each calculator with the example in its page's comment: entry, the result, the entries.
        /// </summary>
        public static readonly TheoryData<string, string, string[]> Calculators = new TheoryData<string, string, string[]>
        {
            { "The total width (or height) of a block or quilt", "24.50\"", new[] { "The width of each piece = 4.5", "The number of pieces = 6", "The number of seams = 5" } },
            { "Total inches needed for border", "300.00\"", new[] { "Quilt Width = 60", "Quilt Height = 80", "Border Width = 5" } },
            { "Total inches needed for binding", "244.00\"", new[] { "Quilt Width = 50", "Quilt Height = 60" } },
            { "Number of strips to cut for binding", "4.64", new[] { "Quilt Width = 40", "Quilt Height = 50" } },
        };

        /// <summary>
        /// Types each "PLACEHOLDER = TEXT" field, taps Calculate and returns the screen printed
        /// after that tap.
        /// </summary>
        string[] Calculate(string[] fields) => Run(fields.Select(field => "type " + field).Append("tap Calculate").ToArray());

        [Theory, MemberData(nameof(Calculators))]
        public void CalculatorFromTheChartGivesItsResult(string calculator, string result, string[] fields)
        {
            Run("tap calculators", "tap " + calculator);
            Assert.Equal(calculator, phone.OnScreen.Title.Trim());

            // The value is the line right after the Result label.
            Assert.Equal(new[] { "Result", result }, Calculate(fields).SkipWhile(line => line != "Result").Take(2));

            Run("back");
            Assert.IsType<CalculatorsListPage>(phone.OnScreen);
            // Back from the list reaches the chart without raising the exit alert that back on a
            // chart raises.
            Assert.DoesNotContain(Run("back"), line => line.StartsWith("alert:"));
            Assert.IsType<HtmlContentPage>(phone.OnScreen);
        }

        [Theory, MemberData(nameof(Calculators))]
        public void CalculatorRejectsAnEmptyOrNonNumericField(string calculator, string result, string[] fields)
        {
            Run("tap calculators", "tap " + calculator);
            foreach (var field in fields)
            {
                // Each field is spoiled alone: the full example is retyped first and must still
                // give the result, so only that one field is bad.
                var placeholder = field.Split('=')[0];
                foreach (var bad in new[] { "", "1x" })
                {
                    Assert.Contains(result, Calculate(fields));
                    var screen = Calculate(new[] { placeholder + "= " + bad });
                    Assert.Contains("Invalid parameters", screen);
                    Assert.DoesNotContain("Result", screen);
                }
            }
        }

        [Fact]
        public void SettingsOpensFromTheChartsToolbar()
        {
            var chart = phone.OnScreen;
            // Settings is a toolbar item, and its page title is the first printed line.
            Assert.Equal("=== Settings ===", Run("tap Settings")[0]);
            Assert.IsType<SettingsPage>(phone.OnScreen);
            Run("back");
            Assert.Same(chart, phone.OnScreen);
        }

        [Fact]
        public void BackOnAChartAsksBeforeClosingTheApp()
        {
            var chart = phone.OnScreen;
            // No keeps the app open on the same chart; Yes closes it.
            Assert.Contains("alert: Warning: Are you sure you want to exit the app? [Yes] [No]", Run("back"));
            Assert.DoesNotContain(Run("tap No"), line => line.StartsWith("alert:"));
            Assert.False(phone.Closed);
            Assert.Same(chart, phone.OnScreen);

            Run("back", "tap Yes");
            Assert.True(phone.Closed);
        }

        [Fact]
        public void EachAppearanceOfAPageShowsAnInterstitial()
        {
            // Startup showed exactly one ad, and the next chart page that appears shows another.
            Assert.Single(output.ToString().Split(Environment.NewLine), AdLine);
            Assert.Contains(AdLine, Run("menu", "tap Charm Chart"));
        }
    }
}
