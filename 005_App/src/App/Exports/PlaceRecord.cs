/*
 * Describes an exported place by a location NameSetting, a label, a LevelSource range and a
 * Window2 window; every member is a plain virtual read-write property.
 */
using Core;
using Geometry;
using Settings;
namespace App.Exports;

    public class PlaceRecord : 
      RecordBase,
      IExportSet,
      IProperties,
      IDescribable
    {
        /// <summary>
        /// Range and window stay null until assigned, whereas location gets its own new instance
        /// and label starts empty.
        /// </summary>
        private LevelSource range;
        private Window2 window;
        private NameSetting location = new NameSetting();
        private string label = string.Empty;

        public virtual NameSetting Location
        {
            get => this.location;
            set => this.location = value;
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

        public virtual string Label
        {
            get => this.label;
            set => this.label = value;
        }
    }
