/*
 * Holds a record with a Limit value, a named item, child Record entries, a mode and a lock flag.
 * Limit is stored as given, with no check against Entries. Nothing stops the list growing past
 * Limit, and nothing stops Limit going negative. The file imports no ShapeModels namespace, and
 * the class has no vector properties.
 */
using System . Collections . Generic ;
using System . Diagnostics ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using App . Descriptors ;
using ModelBases ;
using RecordTypes ;

namespace RecordModels
{
    public class ScaledRecord :
        ModelBase,
        IStore<Record>,
        ElementFilterItem,
        IEntity,
        IValued
    {
        /// <summary>
        /// Limit carries WeightDescriptor and starts at 0.0.
        /// </summary>
        [WeightDescriptor]
        public virtual double Limit
        {
            get
            {
                return limit ;
            }
            set
            {
                limit = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private double limit = 0.0 ;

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

        public virtual bool IsLocked
        {
            get
            {
                return isLocked ;
            }
            set
            {
                isLocked = value ;
            }
        }

        /// <summary>
        /// IsLocked is only a stored flag. The Entries and Limit setters ignore it, so a locked
        /// record can still be changed.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isLocked = false ;

    }
}
