/*
 * Wraps one settable Segment as Vertex; it is created for each instance and stays non-null until
 * the setter assigns null.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Interfaces;

namespace App.Wrappers
{
    public class VertexWrapper : IAnchored, IValued
    {
        private Segment vertex = new Segment();


        public virtual Segment Vertex
        {
            get => vertex;
            set => vertex = value;
        }
    }
}
