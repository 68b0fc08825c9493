/*
 * Builds the app's main page as a tab bar: first ItemsPage inside a NavigationPage titled シェル,
 * then AboutPage, then StartPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaLio.Views;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace TalvaLio
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            // Tab order matters because the launcher and tests reach the shell as Children[0] and
            // the About page as Children[1].
            MainPage = new TabbedPage
            {
                Children =
                {
                    new NavigationPage(new ItemsPage()) { Title = "シェル" },
                    new AboutPage(),
                    new StartPage()
                }
            };
        }
    }
}
