/*
 * Block groups the geometry of one indexed item: point lists, an envelope point, a segment list, a
 * polyline, an Anchor pivot and a density. Every reference-typed field is initialized, so a new
 * Block can be read and appended to without null checks, and Index and Density start at 0. Nothing
 * here links the lists to each other or to Index.
 */
using System.Collections.Generic;
using App.Core;
using Geometry.Model;

namespace Models2
{
    public class Block : EntityBase
    {
        public virtual int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        /// <summary>
        /// The list setters keep the caller's reference rather than copying it, so the Block and
        /// the caller share one list.
        /// </summary>
        public virtual List<Point2> Extents
        {
            get
            {
                return extents;
            }
            set
            {
                extents = value;
            }
        }
        public virtual List<Point2> Boundaries
        {
            get
            {
                return boundaries;
            }
            set
            {
                boundaries = value;
            }
        }
        public virtual Point2 Envelope
        {
            get
            {
                return envelope;
            }
            set
            {
                envelope = value;
            }
        }
        public virtual List<Segment> Rotations
        {
            get
            {
                return rotations;
            }
            set
            {
                rotations = value;
            }
        }
        public virtual Polyline Translation
        {
            get
            {
                return translation;
            }
            set
            {
                translation = value;
            }
        }
        public virtual Anchor Pivot
        {
            get
            {
                return pivot;
            }
            set
            {
                pivot = value;
            }
        }
        public virtual double Density
        {
            get
            {
                return density;
            }
            set
            {
                density = value;
            }
        }
        private int index;

        private List<Point2> extents = new List<Point2>();

        private List<Point2> boundaries = new List<Point2>();

        private Point2 envelope = new Point2();

        private List<Segment> rotations = new List<Segment>();

        private Polyline translation = new Polyline();

        /// <summary>
        /// Each Block gets its own Anchor, so Pivot.Center and Pivot.Dimensions can be read at once
        /// and no two Blocks share a pivot by default.
        /// </summary>
        private Anchor pivot = new Anchor();

        private double density;
    }
}
