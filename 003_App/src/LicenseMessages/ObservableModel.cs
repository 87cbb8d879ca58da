/*
 * Base for models that raise PropertyChanged. When no name is passed, CallerMemberName supplies
 * the calling member's name, and nothing happens when there are no subscribers.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace LicenseMessages
{
    public class ObservableModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
