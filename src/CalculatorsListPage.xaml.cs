/*
 * Shows a fixed list of four calculator titles and, when one is tapped, pushes the matching
 * calculator page onto the navigation stack, using the tapped title as that page's title. The
 * tapped item's position in the list picks the page, so the list order and the switch cases must
 * stay in step.
 */
using System.Collections.Generic;
using CaltaLio.CalculatorsPage;
using Xamarin.Forms;

namespace CaltaLio
{
    public partial class CalculatorsListPage : ContentPage
    {
        /// <summary>
        /// Each entry's index selects its page in the tap handler, and its text becomes that page's
        /// title, so reordering or rewording entries changes which page opens or what title it
        /// shows.
        /// </summary>
        List<string> calculators = new List<string>
        {
          "The total width (or height) of a block or quilt ",
          "Total inches needed for border",
          "Total inches needed for binding",
          "Number of strips to cut for binding"
        };
        public CalculatorsListPage()
        {
            InitializeComponent();
            calculatorsList.ItemsSource = calculators;
            calculatorsList.ItemTapped += CalculatorsList_ItemTapped;
        }

        async void CalculatorsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A selection that is null or not in the list gives IndexOf -1, which matches no case,
            // so nothing is pushed.
            var selectedItem = (sender as ListView).SelectedItem as string;
            switch (calculators.IndexOf(selectedItem))
            {
                case 0:
                    await Navigation.PushAsync(new TotalWidthBlockPage { Title = selectedItem });
                    break;
                case 1:
                    await Navigation.PushAsync(new InchesBorderPage { Title = selectedItem });
                    break;
                case 2:
                    await Navigation.PushAsync(new InchesBindingPage { Title = selectedItem});
                    break;
                case 3:
                    await Navigation.PushAsync(new NumberOfStripsPage { Title = selectedItem, });
                    break;
            }
        }
    }
}
