/*
 * Pairs a Title string, fetched once from StringTable.TextEntry10 at construction, with a
 * Reference segment that defaults to a new ShapeModels.Node, so a new Record has neither value
 * null.
 */
using ShapeModels;
namespace App.Tracking
{
    using System.Diagnostics;

    public class Record : ModelBase, IReferenceSource, ElementFilterItem, IEntity, IValidatable, IItemChangeNotifier, IChangeNotifier
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title = App.Resources.StringTable.TextEntry10(); 
        
        public virtual string Title
        {
            get
            {
                return title; 
            }

            set
            {
                title = value; 
            }
        }
        
        /// <summary>
        /// ShapeModels is written out because Node alone inside App.Tracking names the Node class
        /// declared in that namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CurveSegment reference = new ShapeModels.Node(); 
        
        public virtual CurveSegment Reference
        {
            get
            {
                return reference; 
            }

            set
            {
                reference = value; 
            }
        }
        public Record()
        {
        }
    }
}
