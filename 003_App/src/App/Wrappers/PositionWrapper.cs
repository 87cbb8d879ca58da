/*
 * Pairs a settable Point2 position with a DetailedItem meta. Both are set at construction and can
 * be replaced through the setters, so a new wrapper starts with both parts present.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Interfaces;

namespace App.Wrappers
{
    public class PositionWrapper : IDocument, IValued
    {
        private Point2 position = new Point2();


        private DetailedItem meta = new DetailedItem();


        public virtual Point2 Position
        {
            get => position;
            set => position = value;
        }


        public virtual DetailedItem Meta
        {
            get => meta;
            set => meta = value;
        }
    }
}
