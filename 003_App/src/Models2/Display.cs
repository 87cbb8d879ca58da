/*
 * Display holds three view settings with no logic: a visibility flag, an integer priority and an
 * opacity.
 */
using App.Core;

namespace Models2
{
    public class Display : EntityBase
    {
        public virtual bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }
        public virtual int Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }
        public virtual double Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                opacity = value;
            }
        }
        /// <summary>
        /// Because there are no initializers, a new Display is not visible and has priority 0 and
        /// opacity 0, so callers must set Visible to true themselves.
        /// </summary>
        private bool visible;

        private int priority;

        private double opacity;
    }
}
