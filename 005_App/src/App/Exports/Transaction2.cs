/*
 * Records a code and a reference string with an origin NameSetting and a Point2 offset, each
 * exposed as a virtual read-write property.
 */
using Core;
using Geometry;
using Settings;
namespace App.Exports;

    public class Transaction2 : RecordBase
    {
        private NameSetting origin = new NameSetting();
        /// <summary>
        /// Offset starts with X, Y and Z set to 0.0, while code and reference stay null until
        /// assigned.
        /// </summary>
        private Point2 offset = new Point2() { X = 0.0, Y = 0.0, Z = 0.0 };
        private string code;
        private string reference;

        public virtual NameSetting Origin
        {
            get => this.origin;
            set => this.origin = value;
        }

        public virtual Point2 Offset
        {
            get => this.offset;
            set => this.offset = value;
        }

        public virtual string Code
        {
            get => this.code;
            set => this.code = value;
        }

        public virtual string Reference
        {
            get => this.reference;
            set => this.reference = value;
        }
    }
