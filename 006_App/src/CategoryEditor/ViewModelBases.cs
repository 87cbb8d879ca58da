using System.Collections.Generic;

namespace CategoryEditor
{
    /// <summary>
    /// The base of the settings editor's view models (its callers import it
    /// through the empty namespaces below): part 001's <see cref="LicenseUi.NotifyBase"/> with the
    /// names the editor calls it by.
    /// </summary>
    public class NotifyBase : LicenseUi.NotifyBase
    {

        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }

    /// <summary>The same base under its second name.</summary>
    public class ViewModelBase : NotifyBase
    {
    }
}

// Namespaces the editor's files import for the two bases and RelayCommand; the classes stand in
// CategoryEditor and Commands.
namespace Notifications { }
namespace ViewModels { }
namespace Fentetor.Lib2024 { }
namespace x6f2f0f250316006f { }
namespace x24566c21d4b81933 { }
namespace xf4d200f8484ee3b0 { }
