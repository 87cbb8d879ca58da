/*
 * Connects a Section2 Parent to a Geometry.Barrier Target; both references start null and can be
 * reassigned freely through plain setters.
 */
namespace App.Constraints
{
    public class Link : Core.RecordBase
    {
        public virtual Section2 Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public virtual Geometry.Barrier Target
        {
            get { return target; }
            set { target = value; }
        }

        private Section2 parent = null;
        private Geometry.Barrier target = null;

    }
}
