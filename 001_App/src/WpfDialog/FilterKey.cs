/*
 * Filter entry of a text and a nullable flag, with value equality over both; Flag starts as false
 * rather than null.
 */
using Resources;

namespace WpfDialog
{
    public class FilterKey
    {
        private string text = Resources.StringTable.Text010();
        private bool? flag = new bool?(false);

        public virtual string Text
        {
            get => text;
            set => text = value;
        }

        public virtual bool? Flag
        {
            get => flag;
            set => flag = value;
        }

        public bool HasText => !string.IsNullOrWhiteSpace(Text);

        public override bool Equals(object obj)
        {
            // Lifted bool? equality counts two null flags as equal; Text uses ordinal string
            // equality, so keys differing only in case are unequal.
            return !(obj is FilterKey other) ? false : Flag == other.Flag && Text == other.Text;
        }

        public override int GetHashCode() => Text.GetHashCode() & Flag.GetHashCode();
    }
}
