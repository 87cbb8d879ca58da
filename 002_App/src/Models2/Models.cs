/*
 * Plain data entities built on ModelBases.DataEntityBase, each holding numeric, flag or enum
 * settings with defaults and no behaviour of its own. Dimensions, Layout, Arc, Sweep, Correction
 * and Scaling each reference a Profile, and Batch groups Profiles, so data forms a tree: Batch to
 * Profile to its Entries and Samples. Every property is virtual with an initializer, so a freshly
 * constructed object starts with no null collection or nested Profile.
 */
using System;
using System.Collections.Generic;

namespace Models2
{
    public class ValueTriple : ModelBases.DataEntityBase
    {
        public virtual double FirstValue { get; set; } = 0;
        public virtual double SecondValue { get; set; } = 0;
        public virtual double ThirdValue { get; set; } = 0;
    }
    public class Dimensions : ModelBases.DataEntityBase, IShapeRecord, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual double Width { get; set; } = 0;
        public virtual double Height { get; set; } = 0;
        /// <summary>
        /// Each Dimensions gets its own new Profile, which in turn allocates two empty lists, so
        /// building one Dimensions builds three extra objects; the setter still accepts null.
        /// </summary>
        public virtual Profile Origin { get; set; } = new Profile();
        public virtual double Depth { get; set; } = 0;
    }
    public class Margins : ModelBases.DataEntityBase
    {
        public virtual double Top { get; set; } = 0;
        public virtual double Bottom { get; set; } = 0;
        public virtual double Left { get; set; } = 0;
        public virtual double Right { get; set; } = 0;
    }
    public class DisplayOptions : ModelBases.DataEntityBase
    {
        /// <summary>
        /// Mode and Kind start at the named members EO.wA and Eq.wR, and Scale starts at 0, so
        /// anything multiplied by it gives 0 until a value is set.
        /// </summary>
        public virtual EO Mode { get; set; } = EO.wA;
        public virtual Eq Kind { get; set; } = Eq.wR;
        public virtual bool IsEnabled { get; set; } = false;
        public virtual bool IsVisible { get; set; } = false;
        public virtual double Scale { get; set; } = 0;
    }
    public class Layout : ModelBases.DataEntityBase, IShapeRecord, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual double Offset { get; set; } = 0;
        public virtual double Spacing { get; set; } = 0;
        public virtual double Padding { get; set; } = 0;
        public virtual Profile Anchor { get; set; } = new Profile();
    }
    public class Arc : ModelBases.DataEntityBase, IShapeRecord, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual double Angle { get; set; } = 0;
        public virtual Profile Center { get; set; } = new Profile();
        public virtual double Radius { get; set; } = 0;
        public virtual double Weight { get; set; } = 0;
    }
    public class Sweep : ModelBases.DataEntityBase, IShapeRecord, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual double Start { get; set; } = 0;
        public virtual double End { get; set; } = 0;
        public virtual Profile Pivot { get; set; } = new Profile();
        public virtual double Step { get; set; } = 0;
    }
    public class Correction : ModelBases.DataEntityBase, IShapeRecord, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual double Gain { get; set; } = 0;
        public virtual Profile Bias { get; set; } = new Profile();
        public virtual double Tolerance { get; set; } = 0;
    }
    /// <summary>
    /// Low, High, Mid and Range are stored independently; nothing here derives Mid or Range, so
    /// setting Low to 2 and High to 6 leaves Mid and Range at 0 rather than 4 and 4.
    /// </summary>
    public class Bounds : ModelBases.DataEntityBase
    {
        public virtual double Low { get; set; } = 0;
        public virtual double High { get; set; } = 0;
        public virtual double Mid { get; set; } = 0;
        public virtual double Range { get; set; } = 0;
        /// <summary>
        /// IsLocked is the only flag in this file that defaults to true; every other flag starts
        /// false.
        /// </summary>
        public virtual bool IsLocked { get; set; } = true;
        public virtual bool IsFlagged { get; set; } = false;
        public virtual bool IsHidden { get; set; } = false;
    }
    public class Scaling : ModelBases.DataEntityBase, IShapeRecord, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual double Ratio { get; set; } = 0;
        public virtual double Factor { get; set; } = 0;
        public virtual Profile Basis { get; set; } = new Profile();
    }
    /// <summary>
    /// Profile implements x3d03648e77019a9a.Kb rather than IShapeRecord, the same pairing Batch
    /// uses.
    /// </summary>
    public class Profile : ModelBases.DataEntityBase, x3d03648e77019a9a.Kb, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual Ep Category { get; set; } = Ep.wi;
        /// <summary>
        /// Entries and Samples are separate lists; nothing here keeps their lengths in step.
        /// </summary>
        public virtual System.Collections.Generic.List<ProfileEntry> Entries { get; set; } = new System.Collections.Generic.List<ProfileEntry>();
        public virtual System.Collections.Generic.List<double> Samples { get; set; } = new System.Collections.Generic.List<double>();
    }
    public class Batch : ModelBases.DataEntityBase, x3d03648e77019a9a.Kb, ModelBases.IDescribed, ModelBases.IIdentified
    {
        public virtual bool IsReady { get; set; } = false;
        public virtual double Total { get; set; } = 0;
        /// <summary>
        /// Profiles starts empty, and Total is stored beside it rather than computed from the list.
        /// </summary>
        public virtual System.Collections.Generic.List<Profile> Profiles { get; set; } = new System.Collections.Generic.List<Profile>();
    }
    /// <summary>
    /// Min, Max and Mean are plain stored values; nothing checks that Min is at most Max or that
    /// Mean lies between them.
    /// </summary>
    public class Statistics : ModelBases.DataEntityBase
    {
        public virtual double Min { get; set; } = 0;
        public virtual double Max { get; set; } = 0;
        public virtual double Mean { get; set; } = 0;
    }
}
