/*
 * Stores a named shape as four TradeStatus points (start, end and two controls), plus three
 * extents and a rotation. Every property just reads or writes its backing field, with no check and
 * no derived value.
 */
namespace App.Model2
{
    public class Curve2 : App.Core.EntityBase, x1fdc9f931fe6afce.IRecord, App.Core.IValued
    {
        private string _name;
        public override string Name
        {
            get => _name;
            set => _name = value;
        }
        /// <summary>
        /// The four points are independent, so setting one never moves another.
        /// </summary>
        private TradeStatus _startPoint;
        public virtual TradeStatus StartPoint
        {
            get => _startPoint;
            set => _startPoint = value;
        }
        private TradeStatus _endPoint;
        public virtual TradeStatus EndPoint
        {
            get => _endPoint;
            set => _endPoint = value;
        }
        private TradeStatus _controlA;
        public virtual TradeStatus ControlA
        {
            get => _controlA;
            set => _controlA = value;
        }
        private TradeStatus _controlB;
        public virtual TradeStatus ControlB
        {
            get => _controlB;
            set => _controlB = value;
        }
        private double _width;

        /// <summary>
        /// Width, Height and Depth share the RankOffsetLabelTag attribute, while Rotation below
        /// carries RankIndexOffsetPlate. Transform3D splits its members the same way: X, Y and Z
        /// take the first tag, and Pitch, Yaw and Roll take the second.
        /// </summary>
        [Annotations4.RankOffsetLabelTag]
        public virtual double Width
        {
            get => _width;
            set => _width = value;
        }
        private double _height;

        [Annotations4.RankOffsetLabelTag]
        public virtual double Height
        {
            get => _height;
            set => _height = value;
        }
        private double _depth;

        [Annotations4.RankOffsetLabelTag]
        public virtual double Depth
        {
            get => _depth;
            set => _depth = value;
        }
        private double _rotation;

        [Annotations4.RankIndexOffsetPlate]
        public virtual double Rotation
        {
            get => _rotation;
            set => _rotation = value;
        }
    }
}
