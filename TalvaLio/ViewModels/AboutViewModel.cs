/*
 * Sets the About tab's title and gives it a command that opens a fixed web address through
 * Device.OpenUri.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace TalvaLio.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public ICommand OpenWebCommand { get; }

        public AboutViewModel()
        {
            Title = "About";
            OpenWebCommand = new Command(() => Device.OpenUri(new Uri("https://example.com/")));
        }
    }
}
