/*
 * Holds a label, a category and an integer level for the item that the record classes reference
 * through their Item property. Label overrides a member inherited through ModelBase and keeps its
 * value in a private field. Category and Level are plain properties.
 */
using System . Collections . Generic ;
using System . Diagnostics ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using ModelBases ;

namespace RecordModels
{
    public class NamedItem :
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

        /// <summary>
        /// Label starts null, so code that formats or compares labels must allow for an unnamed
        /// item.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private string label = null ;

        public virtual ItemCategory Category
        {
            get
            {
                return category ;
            }
            set
            {
                category = value ;
            }
        }

        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private ItemCategory category = ItemCategory . Default ;

        public virtual int Level
        {
            get
            {
                return level ;
            }
            set
            {
                level = value ;
            }
        }

        /// <summary>
        /// Level starts at 0 and accepts any int, including negatives.
        /// </summary>
        [DebuggerBrowsable ( DebuggerBrowsableState . Never )]
        private int level = 0 ;

    }
}
