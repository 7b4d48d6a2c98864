/*
 * Fills the master menu from the shared menu entries and preselects the first one. Choosing an
 * entry shows a navigation page with that entry's HTML file as the detail and closes the menu.
 */
using System.Linq;

using Xamarin.Forms;

namespace CaltaLio
{
    public partial class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            InitializeComponent();

            listView.ItemsSource = MenuItems.Items;
            listView.SelectedItem = MenuItems.Items.First();

            IsPresented = false;
        }

        void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MenuItems.MenuItem;

            Detail = new NavigationPage(new HtmlContentPage(item.FileName));
            IsPresented = false;
        }
    }
}
