/*
 * Text record used as the label of the sample, marker, sequence and track classes, pairing an
 * overridden Text with a Format and a Length.
 */
namespace App.Constraints
{
    public class Label2 : Core.RecordBase, IConstraintOffset, Core.IProperties, Core.IDescribable
    {
        private string text;

        public override string Text
        {
            get { return text; }
            set { text = value; }
        }

        public virtual ConstraintSpan Format
        {
            get { return format; }
            set { format = value; }
        }

        [PropertyTags.Input]
        public virtual int Length
        {
            get { return length; }
            set { length = value; }
        }

        private ConstraintSpan format = ConstraintSpan.Plain;
        /// <summary>
        /// Length is stored separately and is never derived from Text.
        /// </summary>
        private int length = 0;

    }
}
