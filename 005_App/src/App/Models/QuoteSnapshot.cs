/*
 * Stores a snapshot's values as plain mutable state: a name, twenty-eight double levels and four
 * Vector3 time values. Each value is exposed through a virtual property that reads or writes its
 * own private field and nothing else. It has the same base class and interfaces as QuoteRecord,
 * and its tag groups run in the same order. With two fewer doubles, the Range group ends at
 * Level09 and the Format and Hidden groups begin two numbers earlier. Values are stored exactly as
 * assigned, with no validation or notification.
 */
using System.Diagnostics;
using App.Bounds;
using Core;
using Geometry;
using x1fdc9f931fe6afce;
using PropertyTags;

namespace App.Models {
    /// <summary>
    /// Apart from its fields and properties, the class declares no members, so everything else it
    /// offers comes from RecordBase or the listed interfaces.
    /// </summary>
    public class QuoteSnapshot : RecordBase, ISlab, IFrame, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit {
        /// <summary>
        /// DebuggerBrowsable Never keeps every backing field out of a debugger's variable windows,
        /// leaving only the matching public property visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level01;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level02;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level03;

        /// <summary>
        /// The four time-named fields are typed Vector3 from Geometry, not a date or time type, and
        /// no code here converts them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 validFrom;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 validUntil;

        /// <summary>
        /// modifiedAt is declared before recordedAt, but their properties appear in the opposite
        /// order: RecordedAt first, then ModifiedAt.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 modifiedAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 recordedAt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level04;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level05;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level06;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level07;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level08;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level09;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level12;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level13;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level14;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level15;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level16;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level17;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level18;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level19;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level20;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level21;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level22;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level23;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level24;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level25;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level26;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level27;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level28;

        /// <summary>
        /// Overrides RecordBase's Name with a plain string field, which reads as null until
        /// something assigns it.
        /// </summary>
        public override string Name { get => this.name; set => this.name = value; }

        /// <summary>
        /// Level01 and Level02 are the only two properties in this class tagged Key.
        /// </summary>
        [Key]
        public virtual double Level01 { get => this.level01; set => this.level01 = value; }

        [Key]
        public virtual double Level02 { get => this.level02; set => this.level02 = value; }

        /// <summary>
        /// Level03 and RecordedAt are tagged ReadOnly, yet both keep public setters, so direct
        /// assignment still overwrites them.
        /// </summary>
        [ReadOnly]
        public virtual double Level03 { get => this.level03; set => this.level03 = value; }

        /// <summary>
        /// ValidFrom begins the Range group, which also covers Level04 through Level09, for seven
        /// Range properties.
        /// </summary>
        [Range]
        public virtual Vector3 ValidFrom { get => this.validFrom; set => this.validFrom = value; }

        /// <summary>
        /// ValidUntil shares the Format tag with Level10 through Level15, for seven Format
        /// properties.
        /// </summary>
        [Format]
        public virtual Vector3 ValidUntil { get => this.validUntil; set => this.validUntil = value; }

        [ReadOnly]
        public virtual Vector3 RecordedAt { get => this.recordedAt; set => this.recordedAt = value; }

        /// <summary>
        /// ModifiedAt is the only property tagged Index.
        /// </summary>
        [Index]
        public virtual Vector3 ModifiedAt { get => this.modifiedAt; set => this.modifiedAt = value; }

        [Range]
        public virtual double Level04 { get => this.level04; set => this.level04 = value; }

        [Range]
        public virtual double Level05 { get => this.level05; set => this.level05 = value; }

        [Range]
        public virtual double Level06 { get => this.level06; set => this.level06 = value; }

        [Range]
        public virtual double Level07 { get => this.level07; set => this.level07 = value; }

        [Range]
        public virtual double Level08 { get => this.level08; set => this.level08 = value; }

        [Range]
        public virtual double Level09 { get => this.level09; set => this.level09 = value; }

        [Format]
        public virtual double Level10 { get => this.level10; set => this.level10 = value; }

        [Format]
        public virtual double Level11 { get => this.level11; set => this.level11 = value; }

        [Format]
        public virtual double Level12 { get => this.level12; set => this.level12 = value; }

        [Format]
        public virtual double Level13 { get => this.level13; set => this.level13 = value; }

        [Format]
        public virtual double Level14 { get => this.level14; set => this.level14 = value; }

        [Format]
        public virtual double Level15 { get => this.level15; set => this.level15 = value; }

        /// <summary>
        /// Level16 through Level28 are tagged Hidden, except Level19, for twelve Hidden properties.
        /// </summary>
        [Hidden]
        public virtual double Level16 { get => this.level16; set => this.level16 = value; }

        [Hidden]
        public virtual double Level17 { get => this.level17; set => this.level17 = value; }

        [Hidden]
        public virtual double Level18 { get => this.level18; set => this.level18 = value; }

        /// <summary>
        /// Level19 has no PropertyTags attribute, so it falls outside every tag group in this
        /// class.
        /// </summary>
        public virtual double Level19 { get => this.level19; set => this.level19 = value; }

        [Hidden]
        public virtual double Level20 { get => this.level20; set => this.level20 = value; }

        [Hidden]
        public virtual double Level21 { get => this.level21; set => this.level21 = value; }

        [Hidden]
        public virtual double Level22 { get => this.level22; set => this.level22 = value; }

        [Hidden]
        public virtual double Level23 { get => this.level23; set => this.level23 = value; }

        [Hidden]
        public virtual double Level24 { get => this.level24; set => this.level24 = value; }

        [Hidden]
        public virtual double Level25 { get => this.level25; set => this.level25 = value; }

        [Hidden]
        public virtual double Level26 { get => this.level26; set => this.level26 = value; }

        [Hidden]
        public virtual double Level27 { get => this.level27; set => this.level27 = value; }

        /// <summary>
        /// Level28 is the last value. With no constructor, each level of a new instance reads 0.0
        /// until its setter runs.
        /// </summary>
        [Hidden]
        public virtual double Level28 { get => this.level28; set => this.level28 = value; }
    }
}
