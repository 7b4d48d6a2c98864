/*
 * Starts the application with a new MainPage as its root page.
 */
using Xamarin.Forms;

namespace CaltaLio
{
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
