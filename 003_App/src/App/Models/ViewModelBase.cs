/*
 * Gives view models three bool flags that raise PropertyChanged only when the value actually
 * changes. Two flags use names from the string table, and IsLocked uses its own name.
 */
using Contouring.Text;

namespace App.Models
{
    public abstract class ViewModelBase : NotifyBase
    {
        private bool selected = false;
        public bool IsBusy
        {
            get { return selected; }
            set { SetProperty(ref selected, value, StringTable.Text641()); }
        }
        private bool visible = false;
        public bool IsReady
        {
            get { return visible; }
            set { SetProperty(ref visible, value, StringTable.Text640()); }
        }
        private bool readOnly = false;
        public bool IsLocked
        {
            get { return readOnly; }
            set { SetProperty(ref readOnly, value); }
        }
    }
}
