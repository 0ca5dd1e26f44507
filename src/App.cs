/*
 * Starts the app on MainPage inside a NavigationPage, which gives it a navigation stack.
 */
using Xamarin.Forms;

namespace Al_Fanoos
{
    public class App : Application
    {
        public App()
        {
            MainPage = new NavigationPage(new MainPage());
        }
    }
}
