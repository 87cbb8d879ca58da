/*
 * Describes a constraint source over App.Paths.Record items with two vector pairs, Min with Max
 * and Origin with Extent, where the first of each pair is tagged Child and the second Parent, plus
 * a scalar Offset and Step. It also carries a Label2 Name, an Items bag and a ConstraintMode
 * Status with IsLocked and IsHidden flags. All accessors pass values straight to and from private
 * fields, with no checks relating Min to Max or Origin to Extent.
 */
namespace App.Constraints
{
    public class ExtendedSample : Core.RecordBase, IConstraintSource<App.Paths.Record>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        /// <summary>
        /// No initializer, so Name is null until assigned.
        /// </summary>
        private Label2 name;

        public virtual double Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        [PropertyTags.Child]
        public virtual Geometry.Vector3 Min
        {
            get { return min; }
            set { min = value; }
        }

        [PropertyTags.Parent]
        public virtual Geometry.Vector3 Max
        {
            get { return max; }
            set { max = value; }
        }

        public virtual double Step
        {
            get { return step; }
            set { step = value; }
        }

        [PropertyTags.Child]
        public virtual Geometry.Vector3 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        [PropertyTags.Parent]
        public virtual Geometry.Vector3 Extent
        {
            get { return extent; }
            set { extent = value; }
        }

        public virtual Label2 Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual Core.Bag<App.Paths.Record> Items
        {
            get { return items; }
            set { items = value; }
        }

        public virtual ConstraintMode Status
        {
            get { return status; }
            set { status = value; }
        }

        public virtual bool IsLocked
        {
            get { return isLocked; }
            set { isLocked = value; }
        }

        public virtual bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }

        private double offset = 0d;
        private Geometry.Vector3 min = new Geometry.Vector3();
        private Geometry.Vector3 max = new Geometry.Vector3();
        /// <summary>
        /// Step starts at zero, and nothing here rejects zero or negative values.
        /// </summary>
        private double step = 0d;
        private Geometry.Vector3 origin = new Geometry.Vector3();
        private Geometry.Vector3 extent = new Geometry.Vector3();
        private Core.Bag<App.Paths.Record> items = new Core.Bag<App.Paths.Record>();
        private ConstraintMode status = ConstraintMode.Default2;
        private bool isLocked = false;
        /// <summary>
        /// Unlike IsLocked, IsHidden defaults to true, so a new instance starts hidden.
        /// </summary>
        private bool isHidden = true;

    }
}
