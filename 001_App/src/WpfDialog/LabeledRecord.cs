/*
 * Observable record of a label and a long ordinal; Label starts from the string table's Text010
 * entry and Ordinal at zero.
 */
using App.Models;
using Resources;

namespace WpfDialog
{
    public class LabeledRecord : ObservableBase
    {
        private string label = Resources.StringTable.Text010();
        private long ordinal = 0L;

        public virtual string Label
        {
            get => label;
            set => label = value;
        }

        public virtual long Ordinal
        {
            get => ordinal;
            set => ordinal = value;
        }
    }
}
