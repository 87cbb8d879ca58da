/*
 * Holds the state of one constraint source over App.Paths.Record items: a numeric Amount, a Start
 * and End vector pair, a Label2 label, a History bag of records, a ConstraintMode Unit and an
 * IsActive flag. Every property reads and writes its backing field directly, with no validation or
 * change notification, so callers may assign any value, including null.
 */
namespace App.Constraints
{
    public class ChannelSample : Core.RecordBase, IConstraintSource<App.Paths.Record>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        /// <summary>
        /// Not initialized, so Label stays null until a caller assigns a Label2.
        /// </summary>
        private Label2 label;

        [PropertyTags.Exposed]
        public virtual double Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        [PropertyTags.Bindable]
        public virtual Geometry.Vector3 Start
        {
            get { return start; }
            set { start = value; }
        }

        [PropertyTags.Bindable]
        public virtual Geometry.Vector3 End
        {
            get { return end; }
            set { end = value; }
        }

        public virtual Label2 Label
        {
            get { return label; }
            set { label = value; }
        }

        public virtual Core.Bag<App.Paths.Record> History
        {
            get { return history; }
            set { history = value; }
        }

        public virtual ConstraintMode Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        public virtual bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        private double amount = 0d;
        private Geometry.Vector3 start = new Geometry.Vector3();
        private Geometry.Vector3 end = new Geometry.Vector3();
        /// <summary>
        /// History starts as an empty bag owned by this instance, so it can be read before any set.
        /// </summary>
        private Core.Bag<App.Paths.Record> history = new Core.Bag<App.Paths.Record>();
        private ConstraintMode unit = ConstraintMode.Default2;
        private bool isActive = false;

    }
}
