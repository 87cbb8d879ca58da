/*
 * Holds a labelled list of points, each pairing a double with an INamed item, plus an integer
 * Capacity. Label overrides an inherited member. Points and Capacity are plain properties, and
 * nothing ties them together.
 */
using System ;
using System . Collections . Generic ;
using System . Diagnostics ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using ModelBases ;

namespace RecordModels
{
    public class WeightedList :
        ModelBase,
        INamed,
        ElementFilterItem,
        IEntity
    {
        public override string Label
        {
            get
            {
                return label ;
            }
            set
            {
                label = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private string label = null ;

        public virtual List<Tuple<double , INamed>> Points
        {
            get
            {
                return points ;
            }
            set
            {
                points = value ;
            }
        }

        /// <summary>
        /// Tuples are immutable, so changing a point's double means replacing the whole tuple. For
        /// example: points[1] = Tuple.Create(2.0, points[1].Item2).
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private List<Tuple<double , INamed>> points = new List<Tuple<double , INamed>> () ;

        public virtual int Capacity
        {
            get
            {
                return capacity ;
            }
            set
            {
                capacity = value ;
            }
        }

        /// <summary>
        /// Capacity starts at 0 and is not enforced. Adding a fifth point when Capacity is 4 still
        /// succeeds, because Points is an ordinary List.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private int capacity = 0 ;

    }
}
