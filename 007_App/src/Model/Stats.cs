/*
 * Records an entity's size, weight and speed, all starting at 0, plus sets of tags, flags, keys,
 * inventory records and components. Each set starts empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model
{
    public class Stats : IEntity
    {
        public virtual double Width { get; set; } = 0;
        public virtual double Height { get; set; } = 0;
        public virtual double Depth { get; set; } = 0;
        public virtual double Weight { get; set; } = 0;
        public virtual double Speed { get; set; } = 0;
        /// <summary>
        /// As HashSet collections, these sets ignore an added item equal to one already held, by
        /// the element type's own equality.
        /// </summary>
        public virtual HashSet<GraphItem> Tags { get; set; } = new HashSet<GraphItem>();
        public virtual HashSet<GraphItem> Flags { get; set; } = new HashSet<GraphItem>();
        public virtual HashSet<GraphItem> Keys { get; set; } = new HashSet<GraphItem>();
        public virtual HashSet<TagRecordCache> Inventory { get; set; } = new HashSet<TagRecordCache>();
        /// <summary>
        /// With no using ShapeModels here, Node resolves within namespace Model rather than to
        /// ShapeModels.Node.
        /// </summary>
        public virtual HashSet<Node> Components { get; set; } = new HashSet<Node>();

    }
}
