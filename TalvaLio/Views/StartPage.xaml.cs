/*
 * Code-behind for a Xamarin.Forms page with compiled XAML, hidden from the designer.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaLio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class StartPage : ContentPage
    {
        public StartPage()
        {
            // Builds the controls declared in the XAML, so named elements stay null until this has
            // run.
            InitializeComponent();
        }
    }
}
