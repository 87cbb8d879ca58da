/*
 * Scene gathers the placed parts of one view. These are three Anchor lists (Anchors, Pins and
 * Ridges), a list of TurnKind connectors, a tail Anchor, a Placement origin, a Polyline
 * displacement, an extent point, a Curve3 outline, a ratio and an EdgeKind alignment. Every
 * reference-typed field starts as a new instance, so the lists can be appended to at once. No
 * member keeps the lists in step with each other.
 */
using System.Collections.Generic;
using App.Core;
using Geometry.Model;

namespace Models2
{
    public class Scene : EntityBase
    {
        public virtual List<Anchor> Anchors
        {
            get
            {
                return anchors;
            }
            set
            {
                anchors = value;
            }
        }
        public virtual Placement Origin
        {
            get
            {
                return origin;
            }
            set
            {
                origin = value;
            }
        }
        public virtual Polyline Displacement
        {
            get
            {
                return displacement;
            }
            set
            {
                displacement = value;
            }
        }
        public virtual List<Anchor> Pins
        {
            get
            {
                return pins;
            }
            set
            {
                pins = value;
            }
        }
        public virtual List<Anchor> Ridges
        {
            get
            {
                return ridges;
            }
            set
            {
                ridges = value;
            }
        }
        /// <summary>
        /// Connectors is a separate list whose length is not tied to Anchors or Pins, so code that
        /// pairs them by index must check both counts.
        /// </summary>
        public virtual List<TurnKind> Connectors
        {
            get
            {
                return connectors;
            }
            set
            {
                connectors = value;
            }
        }
        public virtual Anchor Tail
        {
            get
            {
                return tail;
            }
            set
            {
                tail = value;
            }
        }
        public virtual double Ratio
        {
            get
            {
                return ratio;
            }
            set
            {
                ratio = value;
            }
        }
        public virtual Point2 Extent
        {
            get
            {
                return extent;
            }
            set
            {
                extent = value;
            }
        }
        public virtual Curve3 Outline
        {
            get
            {
                return outline;
            }
            set
            {
                outline = value;
            }
        }
        public virtual EdgeKind Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
            }
        }
        private List<Anchor> anchors = new List<Anchor>();

        private List<Anchor> ridges = new List<Anchor>();

        private List<TurnKind> connectors = new List<TurnKind>();

        private Placement origin = new Placement();

        private Polyline displacement = new Polyline();

        private List<Anchor> pins = new List<Anchor>();


        private Anchor tail = new Anchor();


        private Point2 extent = new Point2();

        /// <summary>
        /// The Curve3 field is filled with a Polyline, so a new Scene's Outline is a Polyline until
        /// replaced, and code that tests its runtime type will see Polyline.
        /// </summary>
        private Curve3 outline = new Polyline();

        /// <summary>
        /// Ratio starts at 0, so dividing by it before it is set gives infinity or NaN for doubles.
        /// </summary>
        private double ratio;

        /// <summary>
        /// Alignment has no initializer, so it starts at the enum's zero value, whereas
        /// Layout2.Orientation starts at EdgeKind.UL.
        /// </summary>
        private EdgeKind alignment;
    }
}
