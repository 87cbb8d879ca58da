/*
 * Stores a profile of twenty double parameters and two label strings as plain mutable state. Each
 * property is a virtual accessor over one private field, with no range checks and no links between
 * fields. Any ordering between related values is left to callers. The doubles start at 0, and both
 * labels start from the StringTable value set by field initializers before any constructor body
 * runs.
 */
using System;
using MongoDB.Bson;
using Newtonsoft.Json;
using App.Core;
using Contouring.Text;

namespace App.Entries
{
    public class ProfileRecordA : EntityBase, ItemEntry, IResettable, IValued
    {
        /// <summary>
        /// All twenty doubles default to 0.0 when constructed. Nothing in this class relates one to
        /// another, so setting Floor to 10 and Ceiling to 5 keeps both values as given.
        /// </summary>
        private double width;
        private double height;
        private double depth;
        private double mass;
        private double speed;
        private double angle;
        private double radius;
        private double offset;
        private double gain;
        private double bias;
        private double slope;
        private double limit;
        private double floor;
        private double ceiling;
        private double range;
        private double scale;
        private double ratio;
        private double weight;
        private double length;
        private double margin;
        /// <summary>
        /// Being virtual, either accessor can be overridden in a derived class. As written, the
        /// getter returns the field and the setter overwrites it without raising any event or
        /// tracking the change.
        /// </summary>
        public virtual double Width
        {
            get { return width; }
            set { width = value; }
        }
        public virtual double Height
        {
            get { return height; }
            set { height = value; }
        }
        public virtual double Depth
        {
            get { return depth; }
            set { depth = value; }
        }
        public virtual double Mass
        {
            get { return mass; }
            set { mass = value; }
        }
        public virtual double Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        public virtual double Angle
        {
            get { return angle; }
            set { angle = value; }
        }
        public virtual double Radius
        {
            get { return radius; }
            set { radius = value; }
        }
        public virtual double Offset
        {
            get { return offset; }
            set { offset = value; }
        }
        public virtual double Gain
        {
            get { return gain; }
            set { gain = value; }
        }
        public virtual double Bias
        {
            get { return bias; }
            set { bias = value; }
        }
        public virtual double Slope
        {
            get { return slope; }
            set { slope = value; }
        }
        /// <summary>
        /// Limit, Floor, Ceiling and Range are independent stored values. Setting Range does not
        /// recompute Ceiling minus Floor, and setting any one of them leaves the others unchanged.
        /// </summary>
        public virtual double Limit
        {
            get { return limit; }
            set { limit = value; }
        }
        public virtual double Floor
        {
            get { return floor; }
            set { floor = value; }
        }
        public virtual double Ceiling
        {
            get { return ceiling; }
            set { ceiling = value; }
        }
        public virtual double Range
        {
            get { return range; }
            set { range = value; }
        }
        public virtual double Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        public virtual double Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }
        public virtual double Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        public virtual double Length
        {
            get { return length; }
            set { length = value; }
        }
        public virtual double Margin
        {
            get { return margin; }
            set { margin = value; }
        }
        /// <summary>
        /// The label setters accept null, which replaces the initial StringTable value, so readers
        /// should not assume a non-null string.
        /// </summary>
        public virtual string PrimaryLabel
        {
            get { return primaryLabel; }
            set { primaryLabel = value; }
        }
        public virtual string SecondaryLabel
        {
            get { return secondaryLabel; }
            set { secondaryLabel = value; }
        }
        /// <summary>
        /// Each label calls GetString1 separately, once for each new instance.
        /// </summary>
        private string primaryLabel = StringTable.GetString1();
        private string secondaryLabel = StringTable.GetString1();
    }
}
