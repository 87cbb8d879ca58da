/*
 * Observable pair of a name and a boolean exposed as IsVisible3, both stored as given and starting
 * at null and false.
 */
using App.Models;

namespace WpfDialog
{
    public class NamedFlag : ObservableBase
    {
        private string name;
        private bool isVisible;

        public string Name
        {
            get => name;
            set => name = value;
        }

        public bool IsVisible3
        {
            get => isVisible;
            set => isVisible = value;
        }
    }
}
