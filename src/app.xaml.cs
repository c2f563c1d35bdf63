/*
 * Application object that loads its XAML, shows MainPage, and passes sleep and resume
 * notifications on to that page.
 */
using Xamarin.Forms;

namespace Lines
{
    public partial class App : Application
    {
        public App()
        {
            // Loads the App XAML before the main page is created.
            InitializeComponent();

            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            (MainPage as MainPage).OnPageSleep();
        }

        protected override void OnResume()
        {
            (MainPage as MainPage).OnPageResume();
        }
    }
}
