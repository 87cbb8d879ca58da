/*
 * Pairs an array of doubles with an array of TagRecordCache sets; both start null, and nothing
 * here keeps their lengths equal.
 */
using System.Collections.Generic;

using System.Diagnostics;
using ShapeModels;
using ModelBases;


namespace Model
{
    public class Weights : IEntity
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double[] values;
        public virtual double[] Values { get => values; set => values = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private HashSet<TagRecordCache>[] groups;
        public virtual HashSet<TagRecordCache>[] Groups { get => groups; set => groups = value; }

    }
}
