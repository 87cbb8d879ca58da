/*
 * Stores five independent doubles for the edges and depth of a box, all starting at zero; the
 * setters store values as given, with no ordering check between Left and Right or Top and Bottom.
 */
using System.Diagnostics;
using ModelBases;

namespace Model
{
    public class Bounds2 : IEntity
    {

        /// <summary>
        /// Backing fields are hidden from the debugger, so only the properties show.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double left = 0;
        public virtual double Left { get => left; set => left = value; }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double right = 0;
        public virtual double Right { get => right; set => right = value; }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double top = 0;
        public virtual double Top { get => top; set => top = value; }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double bottom = 0;
        public virtual double Bottom { get => bottom; set => bottom = value; }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double depth = 0;
        public virtual double Depth { get => depth; set => depth = value; }

    }
}
