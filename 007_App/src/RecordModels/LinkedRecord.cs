/*
 * Links a RecordSource to a Node target as a plain pair of properties on a ModelBase. Unlike the
 * sibling record classes, it declares no interfaces and has no list or mode.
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
    public class LinkedRecord :
        ModelBase // 基类
        {
        public virtual RecordSource Source
        {
            get
            {
                return source ;
            }
            set
            {
                source = value ;
            }
        }

        /// <summary>
        /// Source and Target both start null, so a new link points nowhere until both are assigned.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private RecordSource source = null ;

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

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private Node target = null ;

    }
}
