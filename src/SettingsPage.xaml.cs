/*
 * Settings page whose content InitializeComponent builds from its XAML.
 */
using Xamarin.Forms;

namespace CaltaLio
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }
    }
}
