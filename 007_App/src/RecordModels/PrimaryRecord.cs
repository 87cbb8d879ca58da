/*
 * Holds a record with a Weight, two DirectionVectors named Origin and Offset, a named item, child
 * Record entries, a mode and an active flag. Each member is a plain get/set property over a
 * private field, so Weight, Origin and Offset are independent. Setting Offset does not move
 * Origin, and setting Origin does not move Offset. Weight is tagged LevelLabelDescriptor and both
 * vectors share FullDescriptor, unlike the rank-offset pairs on the other record classes.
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
    public class PrimaryRecord :
        ModelBase,
        IStore<Record>,
        ElementFilterItem,
        IEntity,
        IValued
    {
        [LevelLabelDescriptor]
        public virtual double Weight
        {
            get
            {
                return weight ;
            }
            set
            {
                weight = value ;
            }
        }

        /// <summary>
        /// Weight starts at 0.0, and any double is stored as given.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private double weight = 0.0 ;

        [FullDescriptor]
        public virtual DirectionVector Origin
        {
            get
            {
                return origin ;
            }
            set
            {
                origin = value ;
            }
        }

        /// <summary>
        /// Origin and Offset each start as a freshly constructed vector for every instance.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector origin = new DirectionVector () ;

        [FullDescriptor]
        public virtual DirectionVector Offset
        {
            get
            {
                return offset ;
            }
            set
            {
                offset = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector offset = new DirectionVector () ;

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
        /// The entry list starts empty for every instance. It can be replaced, or set to null,
        /// through the setter.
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

        public virtual bool IsActive
        {
            get
            {
                return isActive ;
            }
            set
            {
                isActive = value ;
            }
        }

        /// <summary>
        /// IsActive starts false.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isActive = false ;

    }
}
