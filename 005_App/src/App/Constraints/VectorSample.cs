/*
 * Constraint source over App.Paths.Record items described by a Child-tagged Lower and a
 * Parent-tagged Upper vector, with a Label2 Title, a Points bag, a ConstraintMode Mode8 and a
 * Visible flag.
 */
namespace App.Constraints
{
    public class VectorSample : Core.RecordBase, IConstraintSource<App.Paths.Record>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        /// <summary>
        /// Title has no initializer and is null on a new instance.
        /// </summary>
        private Label2 title;

        [PropertyTags.Child]
        public virtual Geometry.Vector3 Lower
        {
            get { return lower; }
            set { lower = value; }
        }

        [PropertyTags.Parent]
        public virtual Geometry.Vector3 Upper
        {
            get { return upper; }
            set { upper = value; }
        }

        public virtual Label2 Title
        {
            get { return title; }
            set { title = value; }
        }

        public virtual Core.Bag<App.Paths.Record> Points
        {
            get { return points; }
            set { points = value; }
        }

        public virtual ConstraintMode Mode8
        {
            get { return mode8; }
            set { mode8 = value; }
        }

        public virtual bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        private Geometry.Vector3 lower = new Geometry.Vector3();
        /// <summary>
        /// Lower and Upper are independent; nothing keeps Lower at or below Upper.
        /// </summary>
        private Geometry.Vector3 upper = new Geometry.Vector3();
        private Core.Bag<App.Paths.Record> points = new Core.Bag<App.Paths.Record>();
        /// <summary>
        /// Mode8 starts at Default2, like the mode fields of the other sample classes.
        /// </summary>
        private ConstraintMode mode8 = ConstraintMode.Default2;
        private bool visible = false;

    }
}
