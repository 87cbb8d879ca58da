/*
 * Holds one quote's values as plain mutable state: a name, thirty double readings and four Vector3
 * time values. Each value sits behind a virtual property whose getter and setter only read or
 * write its own private backing field. Nothing here validates, converts or raises notifications,
 * so an assigned value comes back unchanged, including NaN, infinities or a null name, and the
 * properties can be set in any order. Everything beyond storage comes from RecordBase, the
 * implemented interfaces and the PropertyTags attributes, which sort the properties into Key,
 * ReadOnly, Range, Format, Index and Hidden groups.
 */
using System.Diagnostics;
using App.Bounds;
using Core;
using Geometry;
using x1fdc9f931fe6afce;
using PropertyTags;

namespace App.Models {
    /// <summary>
    /// The class declares no methods or constructors of its own. Its only members are the backing
    /// fields and the properties that wrap them.
    /// </summary>
    public class QuoteRecord : RecordBase, ISlab, IFrame, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit {
        /// <summary>
        /// Each backing field is marked DebuggerBrowsable Never, so a debugger's variable windows
        /// show only the public properties and each value does not appear twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// The readings are declared in numeric order, but the four Vector3 fields come between
        /// reading03 and reading04, matching the layout of the properties below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading01;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading02;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading03;

        /// <summary>
        /// The four time-named fields use Geometry's Vector3 type rather than a date or time type,
        /// and nothing in this class converts between the two.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 startTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 endTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 openTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 closeTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading04;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading05;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading06;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading07;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading08;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading09;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading12;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading13;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading14;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading15;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading16;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading17;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading18;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading19;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading20;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading21;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading22;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading23;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading24;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading25;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading26;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading27;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading28;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading29;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading30;

        /// <summary>
        /// Overrides RecordBase's Name with a plain field. Until it is assigned, it returns null,
        /// the default for a string field.
        /// </summary>
        public override string Name { get => this.name; set => this.name = value; }

        /// <summary>
        /// Reading01 and Reading02 are the only two properties in this class tagged Key.
        /// </summary>
        [Key]
        public virtual double Reading01 { get => this.reading01; set => this.reading01 = value; }

        [Key]
        public virtual double Reading02 { get => this.reading02; set => this.reading02 = value; }

        /// <summary>
        /// ReadOnly is only an attribute here. The setter stays public, so assigning Reading03 or
        /// OpenTime directly still changes the stored value.
        /// </summary>
        [ReadOnly]
        public virtual double Reading03 { get => this.reading03; set => this.reading03 = value; }

        /// <summary>
        /// StartTime starts the Range group, which continues with Reading04 through Reading11, for
        /// nine Range properties in all.
        /// </summary>
        [Range]
        public virtual Vector3 StartTime { get => this.startTime; set => this.startTime = value; }

        /// <summary>
        /// EndTime is tagged Format, as are Reading12 through Reading17, for seven Format
        /// properties in all.
        /// </summary>
        [Format]
        public virtual Vector3 EndTime { get => this.endTime; set => this.endTime = value; }

        [ReadOnly]
        public virtual Vector3 OpenTime { get => this.openTime; set => this.openTime = value; }

        /// <summary>
        /// CloseTime is the only property tagged Index.
        /// </summary>
        [Index]
        public virtual Vector3 CloseTime { get => this.closeTime; set => this.closeTime = value; }

        [Range]
        public virtual double Reading04 { get => this.reading04; set => this.reading04 = value; }

        [Range]
        public virtual double Reading05 { get => this.reading05; set => this.reading05 = value; }

        [Range]
        public virtual double Reading06 { get => this.reading06; set => this.reading06 = value; }

        [Range]
        public virtual double Reading07 { get => this.reading07; set => this.reading07 = value; }

        [Range]
        public virtual double Reading08 { get => this.reading08; set => this.reading08 = value; }

        [Range]
        public virtual double Reading09 { get => this.reading09; set => this.reading09 = value; }

        [Range]
        public virtual double Reading10 { get => this.reading10; set => this.reading10 = value; }

        [Range]
        public virtual double Reading11 { get => this.reading11; set => this.reading11 = value; }

        [Format]
        public virtual double Reading12 { get => this.reading12; set => this.reading12 = value; }

        [Format]
        public virtual double Reading13 { get => this.reading13; set => this.reading13 = value; }

        [Format]
        public virtual double Reading14 { get => this.reading14; set => this.reading14 = value; }

        [Format]
        public virtual double Reading15 { get => this.reading15; set => this.reading15 = value; }

        [Format]
        public virtual double Reading16 { get => this.reading16; set => this.reading16 = value; }

        [Format]
        public virtual double Reading17 { get => this.reading17; set => this.reading17 = value; }

        /// <summary>
        /// Reading18 through Reading30 are tagged Hidden, except Reading21, for twelve Hidden
        /// properties in all.
        /// </summary>
        [Hidden]
        public virtual double Reading18 { get => this.reading18; set => this.reading18 = value; }

        [Hidden]
        public virtual double Reading19 { get => this.reading19; set => this.reading19 = value; }

        [Hidden]
        public virtual double Reading20 { get => this.reading20; set => this.reading20 = value; }

        /// <summary>
        /// Reading21 carries no PropertyTags attribute, so it is the one property in this class
        /// that belongs to none of the tag groups.
        /// </summary>
        public virtual double Reading21 { get => this.reading21; set => this.reading21 = value; }

        [Hidden]
        public virtual double Reading22 { get => this.reading22; set => this.reading22 = value; }

        [Hidden]
        public virtual double Reading23 { get => this.reading23; set => this.reading23 = value; }

        [Hidden]
        public virtual double Reading24 { get => this.reading24; set => this.reading24 = value; }

        [Hidden]
        public virtual double Reading25 { get => this.reading25; set => this.reading25 = value; }

        [Hidden]
        public virtual double Reading26 { get => this.reading26; set => this.reading26 = value; }

        [Hidden]
        public virtual double Reading27 { get => this.reading27; set => this.reading27 = value; }

        [Hidden]
        public virtual double Reading28 { get => this.reading28; set => this.reading28 = value; }

        [Hidden]
        public virtual double Reading29 { get => this.reading29; set => this.reading29 = value; }

        /// <summary>
        /// Reading30 is the last value. With no constructor, a new instance keeps every reading at
        /// 0.0 until its setter is called.
        /// </summary>
        [Hidden]
        public virtual double Reading30 { get => this.reading30; set => this.reading30 = value; }
    }
}
