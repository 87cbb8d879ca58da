/*
 * Wraps a single settable Segment that is created at construction, so Axis is non-null until a
 * caller assigns null.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Interfaces;

namespace App.Wrappers
{
    public class AxisWrapper : IAnchored, IValued
    {
        private Segment axis = new Segment();


        public virtual Segment Axis
        {
            get => axis;
            set => axis = value;
        }
    }
}
