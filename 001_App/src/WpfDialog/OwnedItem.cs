/*
 * DataObject that keeps a reference to another DataObject as its Owner, null until set.
 */
using App.Models;
using Catalog;

namespace WpfDialog
{
    public class OwnedItem : ObservableBase, DataObject
    {
        private DataObject owner;

        public DataObject Owner
        {
            get => owner;
            set => owner = value;
        }
    }
}
