/*
 * Empty view model with no state, deriving from ViewModelBase.
 */
using Mvvm;

namespace App.Ribbon.Browser
{
    public class PlaceholderViewModel : ViewModelBase
    {
        public PlaceholderViewModel()
        {
        }
    }
}
