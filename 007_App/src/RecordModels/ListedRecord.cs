/*
 * Holds a record of Note values together with a named item, a mode, an enabled flag, four
 * DirectionVectors and an optional Segment summary. It declares IStore<Note> rather than
 * IStore<Record>, and its Values list holds Note items to match. Every member is a plain property
 * over a private field. Nothing keeps Summary in step with Values, and nothing relates the
 * Head/Tail vectors to Leading/Trailing.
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
    public class ListedRecord :
        ModelBase, // 基类
        IStore<Note>,
        ElementFilterItem,
        IEntity,
        IValued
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
        /// Mode has no initializer, so it holds the default value of its type. The sibling records
        /// that initialise Mode set it explicitly to RecordMode.Default.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private RecordMode mode ;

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
        /// IsEnabled starts false.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private bool isEnabled = false ;

        /// <summary>
        /// Head and Tail both carry RankOffsetDescriptor, while Leading and Trailing both carry
        /// RankLevelOffsetStepDescriptor. The four vectors therefore group into two pairs by
        /// attribute rather than forming a single start/end pair.
        /// </summary>
        [RankOffsetDescriptor]
        public virtual DirectionVector Head
        {
            get
            {
                return head ;
            }
            set
            {
                head = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector head = new DirectionVector () ;

        [RankOffsetDescriptor]
        public virtual DirectionVector Tail
        {
            get
            {
                return tail ;
            }
            set
            {
                tail = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector tail = new DirectionVector () ;

        [RankLevelOffsetStepDescriptor]
        public virtual DirectionVector Leading
        {
            get
            {
                return leading ;
            }
            set
            {
                leading = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector leading = new DirectionVector () ;

        [RankLevelOffsetStepDescriptor]
        public virtual DirectionVector Trailing
        {
            get
            {
                return trailing ;
            }
            set
            {
                trailing = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private DirectionVector trailing = new DirectionVector () ;

        public virtual Segment Summary
        {
            get
            {
                return summary ;
            }
            set
            {
                summary = value ;
            }
        }

        /// <summary>
        /// Summary starts null, and nothing here computes it from Values.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private Segment summary = null ;

        public virtual RecordList<Note> Values
        {
            get
            {
                return values ;
            }
            set
            {
                values = value ;
            }
        }

        /// <summary>
        /// Each instance starts with its own empty Note list. The setter accepts a replacement
        /// without a null check.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private RecordList<Note> values = new RecordList<Note> () ;

    }
}
