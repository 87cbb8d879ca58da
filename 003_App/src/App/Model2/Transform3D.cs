/*
 * Holds a named placement made of three position doubles, three angle doubles, and six TradeStatus
 * members: Origin, Target, Up, Left, Right and Forward. Each property is a bare field accessor, so
 * no angle is wrapped, no member is derived from another and nothing is normalized.
 */
namespace App.Model2
{
    public class Transform3D : App.Core.EntityBase, x1fdc9f931fe6afce.IRecord, App.Core.IValued
    {
        private string _name;
        public override string Name
        {
            get => _name;
            set => _name = value;
        }
        private double _x;

        /// <summary>
        /// X, Y and Z carry RankOffsetLabelTag, the same attribute as Curve2's extents and
        /// PriceBar's Close, Volume and Spread.
        /// </summary>
        [Annotations4.RankOffsetLabelTag]
        public virtual double X
        {
            get => _x;
            set => _x = value;
        }
        private double _y;

        [Annotations4.RankOffsetLabelTag]
        public virtual double Y
        {
            get => _y;
            set => _y = value;
        }
        private double _z;

        [Annotations4.RankOffsetLabelTag]
        public virtual double Z
        {
            get => _z;
            set => _z = value;
        }
        private double _pitch;

        /// <summary>
        /// Pitch, Yaw and Roll carry RankIndexOffsetPlate instead, matching Curve2's Rotation.
        /// </summary>
        [Annotations4.RankIndexOffsetPlate]
        public virtual double Pitch
        {
            get => _pitch;
            set => _pitch = value;
        }
        private double _yaw;

        [Annotations4.RankIndexOffsetPlate]
        public virtual double Yaw
        {
            get => _yaw;
            set => _yaw = value;
        }
        private double _roll;

        [Annotations4.RankIndexOffsetPlate]
        public virtual double Roll
        {
            get => _roll;
            set => _roll = value;
        }
        /// <summary>
        /// Origin and Target are independent values, and Forward is not computed from them.
        /// </summary>
        private TradeStatus _origin;
        public virtual TradeStatus Origin
        {
            get => _origin;
            set => _origin = value;
        }
        private TradeStatus _target;
        public virtual TradeStatus Target
        {
            get => _target;
            set => _target = value;
        }
        private TradeStatus _up;
        public virtual TradeStatus Up
        {
            get => _up;
            set => _up = value;
        }
        /// <summary>
        /// Left and Right are stored separately; setting one leaves the other unchanged.
        /// </summary>
        private TradeStatus _left;
        public virtual TradeStatus Left
        {
            get => _left;
            set => _left = value;
        }
        private TradeStatus _right;
        public virtual TradeStatus Right
        {
            get => _right;
            set => _right = value;
        }
        private TradeStatus _forward;
        public virtual TradeStatus Forward
        {
            get => _forward;
            set => _forward = value;
        }
    }
}
