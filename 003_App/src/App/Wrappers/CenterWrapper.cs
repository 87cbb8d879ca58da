/*
 * Wraps a single settable Point2 center; it starts as a new Point2 and the setter replaces it as a
 * whole.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Interfaces;

namespace App.Wrappers
{
    public class CenterWrapper : IDocument, IValued
    {
        private Point2 center = new Point2();


        public virtual Point2 Center
        {
            get => center;
            set => center = value;
        }
    }
}
