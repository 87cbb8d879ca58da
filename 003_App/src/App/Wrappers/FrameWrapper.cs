/*
 * Wraps one settable Segment as Frame, created new for each instance, so two wrappers share a
 * segment only if a setter makes them.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Interfaces;

namespace App.Wrappers
{
    public class FrameWrapper : IAnchored, IValued
    {
        private Segment frame = new Segment();


        public virtual Segment Frame
        {
            get => frame;
            set => frame = value;
        }
    }
}
