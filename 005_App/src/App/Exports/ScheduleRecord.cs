/*
 * Describes an exported schedule by an origin NameSetting plus a LevelSource range and a Window2
 * window, all plain virtual read-write properties.
 */
using Core;
using Geometry;
using Settings;
namespace App.Exports;

    public class ScheduleRecord : 
      RecordBase,
      IExportSet,
      IProperties,
      IDescribable
    {
        /// <summary>
        /// Range and window are null until assigned; origin gets a new NameSetting per instance.
        /// </summary>
        private LevelSource range;
        private Window2 window;
        private NameSetting origin = new NameSetting();

        public virtual NameSetting Origin
        {
            get => this.origin;
            set => this.origin = value;
        }

        public virtual LevelSource Range
        {
            get => this.range;
            set => this.range = value;
        }

        public virtual Window2 Window
        {
            get => this.window;
            set => this.window = value;
        }
    }
