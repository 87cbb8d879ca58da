/*
 * Wraps one settable Segment as Pivot; it is created for each instance and the setter replaces it
 * as a whole.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Interfaces;

namespace App.Wrappers
{
    public class PivotWrapper : IAnchored, IValued
    {
        private Segment pivot = new Segment();


        public virtual Segment Pivot
        {
            get => pivot;
            set => pivot = value;
        }
    }
}
