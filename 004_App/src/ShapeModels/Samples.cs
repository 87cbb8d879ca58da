namespace ShapeModels
{
    /// <summary>A sample of a series or a curve; the records hold samples of its kinds.</summary>
    public class Sample : ModelBase, IIdentified { }

    /// <summary>A sample at a point.</summary>
    public class Point : Sample { }

    /// <summary>A reference to an instrument, held by the profiles and the annotations.</summary>
    public class InstrumentRef : ModelBase, IIdentified
    {
        public virtual double X { get; set; }
        public virtual double Y { get; set; }
        public virtual double Z { get; set; }
    }

    /// <summary>A dimension of a layout or an annotation.</summary>
    public class Dimension : ModelBase, IIdentified
    {
        public virtual double X { get; set; }
        public virtual double Y { get; set; }
        public virtual double Z { get; set; }
    }
}
