// Used by part 007's family loader (compiled in 001): the family
// data of a placed product. Each kind carries the sizes that its family template's type parameters take
// (lengths in metres, written to the host in its internal units); the outline is in internal units.
using System.Collections.Generic;
using Geometry;
using ModelBases;

namespace xa8e7d3177ba649f6
{
    /// <summary>Base of the family kinds: the name and the outline (closed curves) of the product.</summary>
    public class FamilyData : ModelBase
    {
        public virtual List<Curve2> Outline { get; set; } = new List<Curve2>();
    }

    /// <summary>A product with no template: its family is an extrusion of the outline.</summary>
    public class FreeformFamily : FamilyData { }

    public class Schedule : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Thickness { get; set; }
        public virtual int Count { get; set; }
        public virtual int Pattern { get; set; }
        public virtual double Deviation { get; set; }
    }

    public class DoubleFrameFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Thickness { get; set; }
        public virtual int Count { get; set; }
        public virtual int Pattern { get; set; }
        public virtual double Spacing { get; set; }
        public virtual bool IsAdjustedStart { get; set; }
        public virtual bool IsAdjustedEnd { get; set; }
    }

    public class FrameFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Depth { get; set; }
        public virtual string Profile { get; set; }
        public virtual string Style { get; set; }
    }

    public class GlazedPanelFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Thickness { get; set; }
        public virtual int Count { get; set; }
        public virtual int Pattern { get; set; }
        public virtual string Glazing { get; set; }
        public virtual bool IsAdjusted { get; set; }
    }

    public class GrilleFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual int Rows { get; set; }
        public virtual double RowSpacing { get; set; }
        public virtual double Thickness { get; set; }
        public virtual int Columns { get; set; }
        public virtual double ColumnSpacing { get; set; }
    }

    public class ReverseLouverFamily : FamilyData
    {
        public virtual double Length { get; set; }
    }

    public class FixedPanelFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Deviation { get; set; }
    }

    public class PlainFramedPanelFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Thickness { get; set; }
        public virtual int Count { get; set; }
        public virtual double Gap { get; set; }
        public virtual int Pattern { get; set; }
        public virtual double Spacing { get; set; }
    }

    public class FramedPanelFamily : PlainFramedPanelFamily
    {
        public virtual bool IsAdjusted { get; set; }
    }

    public class OffsetPanelFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Thickness { get; set; }
        public virtual int Count { get; set; }
        public virtual int Pattern { get; set; }
        public virtual double Spacing { get; set; }
        public virtual bool IsAdjusted { get; set; }
    }

    public class SuppressedPanelFamily : FamilyData
    {
        public virtual double Length { get; set; }
        public virtual double Depth { get; set; }
    }

    public class LouverFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Section1 { get; set; }
        public virtual double Section2 { get; set; }
        public virtual double Section3 { get; set; }
        public virtual double Deviation { get; set; }
    }

    public class LouverVariantFamily : FamilyData
    {
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
        public virtual double Section1 { get; set; }
        public virtual double Section2 { get; set; }
        public virtual double Section3 { get; set; }
        public virtual double Section4 { get; set; }
        public virtual double Section5 { get; set; }
        public virtual double Section6 { get; set; }
        public virtual double Section7 { get; set; }
    }
}
