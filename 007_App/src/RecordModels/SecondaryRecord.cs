/*
 * Holds a record with a Scale value, a named item, child Record entries, a mode and an enabled
 * flag. Its shape matches the scaled record type, except that the double is named Scale and tagged
 * FullDescriptor. Every member is a plain property over a private field.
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
    public class SecondaryRecord :
        ModelBase,
        IStore<Record>,
        ElementFilterItem,
        IEntity,
        IValued
    {
        [FullDescriptor]
        public virtual double Scale
        {
            get
            {
                return scale ;
            }
            set
            {
                scale = value ;
            }
        }

        /// <summary>
        /// Scale starts at 0.0. Nothing here multiplies by it, so a zero scale is stored like any
        /// other value.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private double scale = 0.0 ;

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

        public virtual bool IsEnabled
        {
            get
            {
                return isEnabled ;
            }
            set
            {
                isEnabled = value ;
            }
        }

        /// <summary>
        /// IsEnabled starts false, and no setter checks it.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isEnabled = false ;

    }
}
