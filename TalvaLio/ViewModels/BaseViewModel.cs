/*
 * A base view model with busy-state change notification, which every view model here inherits.
 * IsBusy raises PropertyChanged on every set, even when the value is unchanged. Setting Title
 * raises nothing, so a binding only sees the value it had when it was bound.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TalvaLio.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged();
            }
        }

        public string Title { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
