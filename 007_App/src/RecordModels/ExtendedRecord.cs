/*
 * Holds a record with two scalar values, Minimum and Spread, two pairs of DirectionVectors
 * (Lower/Upper and Left/Right), a named item, child Record entries, a mode and two flags. All
 * members are plain get/set properties over private fields. Setting Minimum does not constrain
 * Spread or the vectors, and no property depends on another. In each vector pair the first member
 * is tagged RankOffsetDescriptor and the second RankLevelOffsetStepDescriptor, the same pattern as
 * Start and End on the bounded record type.
 */
using System . Collections . Generic ;
using System . Diagnostics ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using App . Descriptors ;
using ShapeModels ;
using ModelBases ;
using RecordTypes ;

namespace RecordModels
{
    public class ExtendedRecord :
        ModelBase,
        IStore<Record>,
        ElementFilterItem,
        IEntity,
        IValued
    {
        /// <summary>
        /// Minimum and Spread both start at 0.0. They accept any double, including negatives, NaN
        /// or infinities, because the setters store the value as given.
        /// </summary>
        public virtual double Minimum
        {
            get
            {
                return minimum ;
            }
            set
            {
                minimum = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private double minimum = 0.0 ;

        [RankOffsetDescriptor]
        public virtual DirectionVector Lower
        {
            get
            {
                return lower ;
            }
            set
            {
                lower = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector lower = new DirectionVector () ;

        [RankLevelOffsetStepDescriptor]
        public virtual DirectionVector Upper
        {
            get
            {
                return upper ;
            }
            set
            {
                upper = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector upper = new DirectionVector () ;

        public virtual double Spread
        {
            get
            {
                return spread ;
            }
            set
            {
                spread = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private double spread = 0.0 ;

        /// <summary>
        /// Left and Right repeat the Lower/Upper descriptor pairing but use separate fields.
        /// Changing one pair leaves the other pair untouched.
        /// </summary>
        [RankOffsetDescriptor]
        public virtual DirectionVector Left
        {
            get
            {
                return left ;
            }
            set
            {
                left = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector left = new DirectionVector () ;

        [RankLevelOffsetStepDescriptor]
        public virtual DirectionVector Right
        {
            get
            {
                return right ;
            }
            set
            {
                right = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector right = new DirectionVector () ;

        public virtual NamedItem Item
        {
            get
            {
                return item ;
            }
            set
            {
                item = value ;
            }
        }

        /// <summary>
        /// Item starts null until it is assigned.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private NamedItem item = null ;

        public virtual RecordList<Record> Entries
        {
            get
            {
                return entries ;
            }
            set
            {
                entries = value ;
            }
        }

        /// <summary>
        /// Each instance starts with its own empty entry list. After a replacement through the
        /// setter, this record no longer refers to the old list.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private RecordList<Record> entries = new RecordList<Record> () ;

        public virtual RecordMode Mode
        {
            get
            {
                return mode ;
            }
            set
            {
                mode = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private RecordMode mode = RecordMode . Default ;

        public virtual bool IsOpen
        {
            get
            {
                return isOpen ;
            }
            set
            {
                isOpen = value ;
            }
        }

        /// <summary>
        /// IsOpen starts false while IsReady starts true, so a freshly built record is ready but
        /// not open.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isOpen = false ;

        public virtual bool IsReady
        {
            get
            {
                return isReady ;
            }
            set
            {
                isReady = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isReady = true ;

    }
}
