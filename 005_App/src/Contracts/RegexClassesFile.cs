namespace Contracts
{
    #region Types

    #region Tag Name & Line Configuration & Offset

    /// <summary>
    /// Holds four tunable values, each a virtual property over a private field, so a subclass can
    /// override how any one is read or stored.
    /// </summary>
    public class Thresholds : Core.IDescribable
    {
        public virtual int Level
        {
            get => level;
            set => level = value;
        }

        public virtual int Capacity
        {
            get => capacity;
            set => capacity = value;
        }

        public virtual double Scale
        {
            get => scale;
            set => scale = value;
        }

        public virtual double Ratio
        {
            get => ratio;
            set => ratio = value;
        }

        /// <summary>
        /// Defaults apply until a setter runs: Level 3, Capacity 100, Scale 6.0, Ratio 4.0; setters
        /// store any value as given, zero or negative included.
        /// </summary>
        private int level = 3;
        private int capacity = 100;
        private double scale = 6d;
        private double ratio = 4d;
    }

    #endregion

    #region Tag Dimensions, Font, Units & Format


    /// <summary>
    /// Groups a mode with five settings objects, each created by its field initializer, so a new
    /// instance reads none as null unless a setter assigns null.
    /// </summary>
    public class SessionConfig : Core.RecordBase
    {
        public virtual Materials.CurveKind Mode
        {
            get => mode;
            set => mode = value;
        }

        public virtual Counters Stats
        {
            get => stats;
            set => stats = value;
        }

        public virtual Thresholds Threshold
        {
            get => threshold;
            set => threshold = value;
        }

        public virtual Limits Bounds
        {
            get => bounds;
            set => bounds = value;
        }

        public virtual Timers Delays
        {
            get => delays;
            set => delays = value;
        }

        public virtual Labels2 Tags
        {
            get => tags;
            set => tags = value;
        }

        /// <summary>
        /// Mode starts as Materials.CurveKind.Py.
        /// </summary>
        private Materials.CurveKind mode = Materials.CurveKind.Py;
        /// <summary>
        /// Each SessionConfig builds its own instances here, so changing one config's
        /// Threshold.Level leaves another's alone unless both share an assigned object.
        /// </summary>
        private Counters stats = new Counters();
        private Thresholds threshold = new Thresholds();
        private Limits bounds = new Limits();
        private Timers delays = new Timers();
        private Labels2 tags = new Labels2();
    }

    #endregion

    #endregion
}
