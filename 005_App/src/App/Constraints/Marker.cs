/*
 * Marks an Anchor point with a Label2 Title, a ConstraintMode Kind and a Visible flag, and may
 * reference an owning Geometry.Barrier.
 */
namespace App.Constraints
{
    public class Marker : Core.RecordBase, IConstraintSettings, Core.IProperties, Core.IDescribable
    {
        private Label2 title;
        /// <summary>
        /// kind and visible have no initializers, so a new Marker holds the default value of
        /// ConstraintMode and false, not the Default2 used by the sample classes.
        /// </summary>
        private ConstraintMode kind;
        private bool visible;

        public virtual Label2 Title
        {
            get { return title; }
            set { title = value; }
        }

        public virtual ConstraintMode Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        public virtual bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        [PropertyTags.Input]
        public virtual Geometry.Vector3 Anchor
        {
            get { return anchor; }
            set { anchor = value; }
        }

        public virtual Geometry.Barrier Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        private Geometry.Vector3 anchor = new Geometry.Vector3();
        private Geometry.Barrier owner = null;

    }
}
