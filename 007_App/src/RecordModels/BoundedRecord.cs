/*
 * Holds a record that pairs a Start and an End DirectionVector with a named item, a list of child
 * Record entries, a mode and a visibility flag. Every property is a plain get/set over a private
 * backing field. Nothing is validated, derived or raised on change, so callers read and write
 * state directly. The class derives from ModelBase and declares IStore<Record>, ElementFilterItem,
 * IEntity and IValued. The Entries list's element type matches the IStore type argument.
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
    public class BoundedRecord :
        ModelBase,
        IStore<Record>,
        ElementFilterItem,
        IEntity,
        IValued
    {
        /// <summary>
        /// Start carries RankOffsetDescriptor and End carries RankLevelOffsetStepDescriptor. The
        /// two vectors differ only by attribute; both are stored the same way.
        /// </summary>
        [RankOffsetDescriptor]
        public virtual DirectionVector Start
        {
            get
            {
                return start ;
            }
            set
            {
                start = value ;
            }
        }

        /// <summary>
        /// DebuggerBrowsable Never hides the backing field from debugger variable windows, so only
        /// the property shows there. Each new instance starts with its own freshly constructed
        /// vector.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector start = new DirectionVector () ;

        [RankLevelOffsetStepDescriptor]
        public virtual DirectionVector End
        {
            get
            {
                return end ;
            }
            set
            {
                end = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector end = new DirectionVector () ;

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
        /// Item starts null, so readers must handle a record that has no named item.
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
        /// Each instance gets its own empty list. The setter accepts any replacement, including
        /// null, without a check.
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

        public virtual bool IsVisible
        {
            get
            {
                return isVisible ;
            }
            set
            {
                isVisible = value ;
            }
        }

        /// <summary>
        /// A new record starts hidden until IsVisible is set to true.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isVisible = false ;

    }
}
