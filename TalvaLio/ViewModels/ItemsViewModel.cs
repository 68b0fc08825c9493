using System.Collections.ObjectModel;
using Xamarin.Forms;
using TalvaLio.Models;

namespace TalvaLio.ViewModels
{
    public class ItemsViewModel : BaseViewModel
    {
        public ObservableCollection<Item> Items { get; } = new ObservableCollection<Item>();
        public Command LoadItemsCommand { get; }

        public ItemsViewModel()
        {
            // The page's Refreshing handler does the reload; the command ends the refresh.
            LoadItemsCommand = new Command(() => IsBusy = false);
        }
    }
}
