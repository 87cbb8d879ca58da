/*
 * Config2 stores the settings of one run as plain values. These are a box given by min and max
 * along X, Y and Z, a pitch and step count, gain, bias and threshold, a PatternKind mode and a
 * Placement frame. No property validates or derives anything, so the bounds, Pitch and Steps can
 * disagree, and callers must keep them consistent.
 */
using App.Core;

namespace Models2
{
    public class Config2 : EntityBase
    {
        /// <summary>
        /// MinX is not required to be at most MaxX; a caller that sets MinX to 5 and MaxX to 2 gets
        /// those values back unchanged.
        /// </summary>
        public virtual double MinX
        {
            get
            {
                return minX;
            }
            set
            {
                minX = value;
            }
        }
        public virtual double MaxX
        {
            get
            {
                return maxX;
            }
            set
            {
                maxX = value;
            }
        }
        public virtual double MinY
        {
            get
            {
                return minY;
            }
            set
            {
                minY = value;
            }
        }
        public virtual double MaxY
        {
            get
            {
                return maxY;
            }
            set
            {
                maxY = value;
            }
        }
        public virtual double MinZ
        {
            get
            {
                return minZ;
            }
            set
            {
                minZ = value;
            }
        }
        public virtual double MaxZ
        {
            get
            {
                return maxZ;
            }
            set
            {
                maxZ = value;
            }
        }
        /// <summary>
        /// Pitch and Steps are independent fields: setting one never updates the other, even when
        /// both describe the same range.
        /// </summary>
        public virtual double Pitch
        {
            get
            {
                return pitch;
            }
            set
            {
                pitch = value;
            }
        }
        public virtual int Steps
        {
            get
            {
                return steps;
            }
            set
            {
                steps = value;
            }
        }
        public virtual PatternKind Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }
        public virtual double Gain
        {
            get
            {
                return gain;
            }
            set
            {
                gain = value;
            }
        }
        public virtual Placement Frame
        {
            get
            {
                return frame;
            }
            set
            {
                frame = value;
            }
        }
        public virtual double Bias
        {
            get
            {
                return bias;
            }
            set
            {
                bias = value;
            }
        }
        public virtual double Threshold
        {
            get
            {
                return threshold;
            }
            set
            {
                threshold = value;
            }
        }
        /// <summary>
        /// A new Config2 starts with Mode set explicitly to PatternKind.UO.
        /// </summary>
        private PatternKind mode = PatternKind.UO;

        /// <summary>
        /// A Placement is created for each Config2, so Frame.Offset and Frame.Bounds can be read
        /// before any assignment.
        /// </summary>
        private Placement frame = new Placement();
        /// <summary>
        /// The numeric settings from here on have no initializer and start at 0.
        /// </summary>
        private double minX;

        private double maxX;

        private double minY;

        private double maxY;

        private double minZ;

        private double maxZ;

        private double pitch;

        private int steps;

        private double gain;

        private double bias;

        private double threshold;
    }
}
