/*
 * Holds settable tuning values: an enabled flag, weight, spread, rate and margin, plus a bounds
 * point and an anchor polyline.
 */
using App.Wrappers;
using Geometry.Model;
using App.Records;
using App.Core;

namespace App.Models4
{
    public class TuningModel : EntityBase
    {
        /// <summary>
        /// Enabled has no initializer, so a new instance starts switched off until a caller sets
        /// it.
        /// </summary>
        private bool enabled;


        /// <summary>
        /// The defaults are weight 1, spread and rate both 0.115, and margin 0.1. They hold only
        /// until a setter replaces them.
        /// </summary>
        private double weight = 1;


        private double spread = 0.115;


        private double rate = 0.115;


        private double margin = 0.1;


        /// <summary>
        /// Bounds has no initializer, unlike Anchor, so it holds the default value of Point2 until
        /// it is set.
        /// </summary>
        private Point2 bounds;


        private Polyline anchor = new Polyline();


        public virtual Polyline Anchor
        {
            get => anchor;
            set => anchor = value;
        }


        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }


        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }


        public virtual double Rate
        {
            get => rate;
            set => rate = value;
        }


        public virtual double Spread
        {
            get => spread;
            set => spread = value;
        }


        public virtual double Margin
        {
            get => margin;
            set => margin = value;
        }


        public virtual Point2 Bounds
        {
            get => bounds;
            set => bounds = value;
        }
    }
}
