/*
 * Plain settable record implementing IPair, whose FullLabel builds display text from a looked-up
 * descriptor and a suffix for the three-state IsSelected. Defaults: IsSelected and IsChecked
 * false, Payload and Tag null, Label7 and Tooltip from the string table.
 */
using Resources;
using Geometry5;
using FilterModel;

namespace WpfDialog
{
    public class TaggedValue : IPair
    {
        private string label = Resources.StringTable.Text010();
        private bool? isSelected = new bool?(false);
        private object payload = null;
        private string tooltip = Resources.StringTable.Text010();
        private bool isChecked = false;
        private object tag = null;

        public virtual string Label7
        {
            get => label;
            set => label = value;
        }

        public virtual bool? IsSelected
        {
            get => isSelected;
            set => isSelected = value;
        }

        public virtual object Payload
        {
            get => payload;
            set => payload = value;
        }

        public virtual string Tooltip
        {
            get => tooltip;
            set => tooltip = value;
        }

        public virtual bool IsChecked
        {
            get => isChecked;
            set => isChecked = value;
        }

        public virtual object Tag
        {
            get => tag;
            set => tag = value;
        }

        // IPair's members stand here under other names.
        string IPair.Label => Label7;
        object IPair.Value => Payload;
        object IPair.Extra => Tag;
        /// <summary>
        /// IPair.Key exposes Tooltip, not Label7, and IPair.Confirmed exposes the nullable
        /// IsSelected.
        /// </summary>
        string IPair.Key => Tooltip;
        bool IPair.IsLocked => IsChecked;
        bool? IPair.Confirmed => IsSelected;

        public bool HasLabel => !string.IsNullOrWhiteSpace(Label7);

        public string FullLabel => BuildFullLabel();

        /// <summary>
        /// Uses the descriptor's Text when RibbonHelpers finds a LabelInfo for Label7 and that Text
        /// is not null, otherwise Label7 itself; the suffix is CheckedSuffix for true,
        /// UncheckedSuffix for false and IndeterminateSuffix for null.
        /// </summary>
        private string BuildFullLabel()
        {
            LabelInfo? info = RibbonHelpers.FindDescriptorByName(Label7);
            string text = info?.Text ?? Label7;
            string suffix = IsSelected.HasValue
                ? (IsSelected.Value ? Resources.StringTable.CheckedSuffix() : Resources.StringTable.UncheckedSuffix())
                : Resources.StringTable.IndeterminateSuffix();
            return text + suffix;
        }
    }
}
