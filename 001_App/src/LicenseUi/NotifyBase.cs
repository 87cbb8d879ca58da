/*
 * Gives view models change notification for WPF bindings; OnPropertyChanged defaults the property
 * name to the calling member's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LicenseUi
{
    public class NotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
