/*
 * Holds a record whose children can be any ModelBase objects rather than only Record items, along
 * with a Bounds vector, a named item, a mode and a selection flag. It declares IStore<ModelBase>
 * to match the Children list's element type. All members are plain properties over private fields.
 */
using System . Collections . Generic ;
using System . Diagnostics ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using ShapeModels ;
using ModelBases ;

namespace RecordModels
{
    public class TimedRecord :
        ModelBase,
        IStore<ModelBase>,
        ElementFilterItem,
        IEntity,
        IValued
    {
        /// <summary>
        /// Bounds starts with X and Y at 0.0 and Z at -1.0 rather than as a default-constructed
        /// vector. Its field is declared before its property, unlike the rest of the class.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector bounds = new DirectionVector () { X = 0.0 , Y = 0.0 , Z = - 1.0 } ;
        public virtual DirectionVector Bounds
        {
            get
            {
                return bounds ;
            }
            set
            {
                bounds = value ;
            }
        }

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

        public virtual RecordList<ModelBase> Children
        {
            get
            {
                return children ;
            }
            set
            {
                children = value ;
            }
        }

        /// <summary>
        /// Children starts as an empty list for every instance. Its element type is ModelBase, so
        /// it can hold any record class here, including another TimedRecord.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private RecordList<ModelBase> children = new RecordList<ModelBase> () ;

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

        public virtual bool IsSelected
        {
            get
            {
                return isSelected ;
            }
            set
            {
                isSelected = value ;
            }
        }

        /// <summary>
        /// IsSelected starts false.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isSelected = false ;

    }
}
