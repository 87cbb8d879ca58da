/*
 * Declares IndexList, a list of integers that Container.Items collects, and Measurement2, which
 * pairs a Dimensions bounds object with a weight and a UnitKind.
 */
namespace App.Tracking
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class IndexList : ModelBase, IPersistable, ElementFilterItem, IEntity
    {
        /// <summary>
        /// Indices keep insertion order and allow duplicates and negatives, and nothing checks them
        /// against any other list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> indices = new List<int>(); 
        public virtual List<int> Indices
        {
            get
            {
                return indices; 
            }

            set
            {
                indices = value; 
            }
        }
        public IndexList()
        {
        }
    }
    
    public class Measurement2 : ModelBase, IPersistable, ElementFilterItem, IEntity
    {
        /// <summary>
        /// Each Measurement2 builds its own Dimensions, so Bounds starts with all four values at 0
        /// rather than null; assigning another object's Bounds makes both objects share it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Geometry.Dimensions bounds = new App.Geometry.Dimensions(); 
        
        public virtual App.Geometry.Dimensions Bounds
        {
            get
            {
                return bounds; 
            }

            set
            {
                bounds = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0d; 
        
        [App.Descriptors.LevelLabelDescriptor]
        public virtual double Weight
        {
            get
            {
                return weight; 
            }

            set
            {
                weight = value; 
            }
        }
        
        /// <summary>
        /// Unit starts at UnitKind.Default and is stored apart from Weight, so changing Unit leaves
        /// the Weight number as it was.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UnitKind unit = UnitKind.Default; 
        
        public virtual UnitKind Unit
        {
            get
            {
                return unit; 
            }

            set
            {
                unit = value; 
            }
        }
        public Measurement2()
        {
        }
    }
}
