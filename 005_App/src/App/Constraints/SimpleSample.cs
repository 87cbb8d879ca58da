/*
 * Constraint source over App.Paths.Record items carrying a single Bindable Ratio, a Label2 Tag, a
 * Values bag, a ConstraintMode Kind and an Enabled flag, all read and written straight through to
 * fields.
 */
namespace App.Constraints
{
    public class SimpleSample : Core.RecordBase, IConstraintSource<App.Paths.Record>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        /// <summary>
        /// No initializer, so Tag is null until set.
        /// </summary>
        private Label2 tag;

        [PropertyTags.Bindable]
        public virtual double Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }

        public virtual Label2 Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public virtual Core.Bag<App.Paths.Record> Values
        {
            get { return values; }
            set { values = value; }
        }

        public virtual ConstraintMode Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        private double ratio = 0d;
        /// <summary>
        /// Values is created empty with each instance; assigning null through the setter is not
        /// prevented.
        /// </summary>
        private Core.Bag<App.Paths.Record> values = new Core.Bag<App.Paths.Record>();
        private ConstraintMode kind = ConstraintMode.Default2;
        private bool enabled = false;

    }
}
