/*
 * Constraint source whose Points bag holds App.Paths.IPathHost values rather than plain records.
 * It keeps two Child-tagged vectors, Start and Finish, and two Parent-tagged vectors, Lower and
 * Upper, plus an optional Geometry.LineSegment Bounds. A Label2 Description, a ConstraintMode
 * Classification and an Enabled flag complete its settings, and every property is a plain field
 * accessor with no validation.
 */
namespace App.Constraints
{
    public class Track : Core.RecordBase, IConstraintSource<App.Paths.IPathHost>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        private Label2 description;
        /// <summary>
        /// classification and enabled have no initializers, so they start at their type defaults,
        /// and description starts null.
        /// </summary>
        private ConstraintMode classification;
        private bool enabled;

        public virtual ConstraintMode Classification
        {
            get { return classification; }
            set { classification = value; }
        }

        public virtual Label2 Description
        {
            get { return description; }
            set { description = value; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        [PropertyTags.Child]
        public virtual Geometry.Vector3 Start
        {
            get { return start; }
            set { start = value; }
        }

        [PropertyTags.Child]
        public virtual Geometry.Vector3 Finish
        {
            get { return finish; }
            set { finish = value; }
        }

        [PropertyTags.Parent]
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

        public virtual Geometry.LineSegment Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }

        public virtual Core.Bag<App.Paths.IPathHost> Points
        {
            get { return points; }
            set { points = value; }
        }

        private Geometry.Vector3 start = new Geometry.Vector3();
        private Geometry.Vector3 finish = new Geometry.Vector3();
        private Geometry.Vector3 lower = new Geometry.Vector3();
        private Geometry.Vector3 upper = new Geometry.Vector3();
        /// <summary>
        /// Bounds starts null, so readers must handle a missing segment; it is not computed from
        /// Start, Finish, Lower or Upper.
        /// </summary>
        private Geometry.LineSegment bounds = null;
        private Core.Bag<App.Paths.IPathHost> points = new Core.Bag<App.Paths.IPathHost>();

    }
}
