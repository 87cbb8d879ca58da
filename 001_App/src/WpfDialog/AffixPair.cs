/*
 * Observable holder for a prefix and a suffix string, both starting from the string table's
 * Text010 entry; the setters store values directly.
 */
using App.Models;

namespace WpfDialog
{
    public class AffixPair : ObservableBase
    {
        private string prefix = Resources.StringTable.Text010();
        private string suffix = Resources.StringTable.Text010();

        public virtual string Prefix
        {
            get => prefix;
            set => prefix = value;
        }

        public virtual string Suffix
        {
            get => suffix;
            set => suffix = value;
        }
    }
}
