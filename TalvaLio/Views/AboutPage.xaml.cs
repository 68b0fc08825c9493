/*
 * Code-behind for a Xamarin.Forms page hidden from the designer, whose constructor only loads its
 * XAML layout.
 */
using System.ComponentModel;
using Xamarin.Forms;


using Xamarin.Forms.Xaml;
using TalvaLio.ViewModels;

namespace TalvaLio.Views
{
    [DesignTimeVisible(false)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
