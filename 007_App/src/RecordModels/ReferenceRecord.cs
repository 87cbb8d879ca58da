/*
 * Points a named item at a Node target and an Anchor vector, and also carries a mode and an active
 * flag. It declares IValued, ElementFilterItem and IEntity but no IStore, so it holds no child
 * list. All members are plain properties over private fields.
 */
using System . Collections . Generic ;
using System . Diagnostics ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using App . Descriptors ;
using ShapeModels ;
using ModelBases ;

namespace RecordModels
{
    public class ReferenceRecord :
        ModelBase  ,
        IValued  ,  
ElementFilterItem      ,  
IEntity           
        {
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

        /// <summary>
        /// Mode has no initializer, so it holds its type's default value rather than an explicit
        /// RecordMode.Default.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private RecordMode mode ;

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

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isActive = false ;

        /// <summary>
        /// Anchor is the only property among these records that is tagged
        /// RankLevelOffsetTextDescriptor.
        /// </summary>
        [RankLevelOffsetTextDescriptor]
        public virtual DirectionVector Anchor
        {
            get
            {
                return anchor ;
            }
            set
            {
                anchor = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector anchor = new DirectionVector () ;

        public virtual Node Target
        {
            get
            {
                return target ;
            }
            set
            {
                target = value ;
            }
        }

        /// <summary>
        /// Target and Item both start null, so a new reference resolves to nothing until both are
        /// assigned.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private Node target = null ;

    }
}
