/*
 * Holds plain geometry values: Dimensions keeps width, height, depth and scale as doubles, Range
 * keeps a minimum and a maximum, DateStamp splits a point in time into seven integer parts, and
 * Page pairs a Dimensions with a DateStamp. Every property reads and writes one private field with
 * no checks or side effects, so whatever a caller stores comes back unchanged. Page builds its own
 * Dimensions and DateStamp when it is constructed, so its parts are null only if a caller assigns
 * null through a setter.
 */
namespace App.Geometry
{
    using System.Diagnostics;

    public class Dimensions : ModelBase, IValueObject, IPersistable, ElementFilterItem, IEntity
    {
        /// <summary>
        /// Hidden from the debugger so that only the Width property shows; the same attribute on
        /// every backing field below keeps each value from appearing twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double width = 0d; 
        
        /// <summary>
        /// Virtual so a derived type can override the accessors; the value is stored unchecked, so
        /// negative or NaN widths are kept as given.
        /// </summary>
        public virtual double Width
        {
            get
            {
                return width; 
            }

            set
            {
                width = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double height = 0d; 
        
        public virtual double Height
        {
            get
            {
                return height; 
            }

            set
            {
                height = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double depth = 0d; 
        
        /// <summary>
        /// Depth is the only one of the four sizes that carries this attribute, so anything that
        /// looks for it on Dimensions finds this property alone.
        /// </summary>
        [App.Descriptors.LevelLabelDescriptor]
        public virtual double Depth
        {
            get
            {
                return depth; 
            }

            set
            {
                depth = value; 
            }
        }
        
        /// <summary>
        /// Starts at 0 like the sizes, so a product with Scale is 0 until a caller sets it; for
        /// example, a Width of 10 times the default Scale gives 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scale = 0d; 
        
        public virtual double Scale
        {
            get
            {
                return scale; 
            }

            set
            {
                scale = value; 
            }
        }
        public Dimensions()
        {
        }
    }
    
    public class Page : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dimensions size = new Dimensions(); 
        
        /// <summary>
        /// Returns the live instance, so Size.Width = 5 changes this page, and the setter swaps the
        /// reference without copying, so two pages given one Dimensions share every later change.
        /// </summary>
        public virtual Dimensions Size
        {
            get
            {
                return size; 
            }

            set
            {
                size = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateStamp stamp = new DateStamp(); 
        
        public virtual DateStamp Stamp
        {
            get
            {
                return stamp; 
            }

            set
            {
                stamp = value; 
            }
        }
        public Page()
        {
        }
    }
    
    public class Range : ModelBase, IValueObject, IPersistable, ElementFilterItem, IEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minimum = 0d; 
        
        /// <summary>
        /// Minimum and Maximum are set separately and both start at 0, and nothing keeps Minimum at
        /// or below Maximum, so a caller that needs that order must check it.
        /// </summary>
        public virtual double Minimum
        {
            get
            {
                return minimum; 
            }

            set
            {
                minimum = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maximum = 0d; 
        
        public virtual double Maximum
        {
            get
            {
                return maximum; 
            }

            set
            {
                maximum = value; 
            }
        }
        public Range()
        {
        }
    }
    
    public class DateStamp : ModelBase, IValueObject, IPersistable, ElementFilterItem, IEntity
    {
        /// <summary>
        /// With these defaults a new DateStamp reads as year 1900, month 1, day 1 at 00:00:00.000;
        /// month and day count from 1, while hour, minute, second and millisecond count from 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int year = 1900; 
        
        public virtual int Year
        {
            get
            {
                return year; 
            }

            set
            {
                // Each part is stored as given, with no range check and no carry into the next
                // part, so a value such as Month 13 is kept unchanged.
                year = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int month = 1; 
        
        public virtual int Month
        {
            get
            {
                return month; 
            }

            set
            {
                month = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int day = 1; 
        
        public virtual int Day
        {
            get
            {
                return day; 
            }

            set
            {
                day = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int hour = 0; 
        
        public virtual int Hour
        {
            get
            {
                return hour; 
            }

            set
            {
                hour = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int minute = 0; 
        
        public virtual int Minute
        {
            get
            {
                return minute; 
            }

            set
            {
                minute = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int second = 0; 
        
        public virtual int Second
        {
            get
            {
                return second; 
            }

            set
            {
                second = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int millisecond = 0; 
        
        public virtual int Millisecond
        {
            get
            {
                return millisecond; 
            }

            set
            {
                millisecond = value; 
            }
        }
        public DateStamp()
        {
        }
    }
}
