/*
 * Represents a two-dimensional box given by minimum and maximum X and Y plus a Dimension value,
 * built on ShapeBase2, which receives the id, index and weight. Every field is readonly and set
 * once in the constructor, and the properties expose getters only.
 */
using System;
using System.Diagnostics;

namespace App.Simulation
{
    public class BoundedBox : ShapeBase2, ModelBases.IIndexed, ModelBases.IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _minX;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _minY;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _maxX;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _maxY;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.Dimension _box;

        public virtual double MinX
        {
            get => _minX;
        }

        public virtual double MinY
        {
            get => _minY;
        }

        public virtual double MaxX
        {
            get => _maxX;
        }

        public virtual double MaxY
        {
            get => _maxY;
        }

        public virtual ShapeModels.Dimension Box
        {
            get => _box;
        }

        /// <summary>
        /// Stores the four limits exactly as passed, without comparing or swapping them, so a box
        /// made with minX 5 and maxX 2 keeps MinX 5; the Dimension is kept by reference.
        /// </summary>
        public BoundedBox(System.IComparable id, System.IComparable index, double weight, double minX, double minY, double maxX, double maxY, ShapeModels.Dimension box) : base(id, index, weight)
        {
            _minX = minX;
            _minY = minY;
            _maxX = maxX;
            _maxY = maxY;
            _box = box;
        }
    }
}
