/*
 * Base for view models that raise PropertyChanged. When no name is passed, CallerMemberName
 * supplies the caller's name, and nothing happens when there are no subscribers.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace LicenseViewModels
{
    public class ObservableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
