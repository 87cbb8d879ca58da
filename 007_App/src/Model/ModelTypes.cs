using System.Collections.Generic;

namespace Model
{
    /// <summary>A tag record of the layout: an element to tag, its graph item and its values.</summary>
    public interface TagRecordCache
    {
        bool IsEnabled { get; set; }
        GraphItem Parent { get; set; }
        Profile Profile { get; set; }
    }

    /// <summary>What kind of spatial element a region record stands for.</summary>
    public enum SpaceKind { ol = 0, Other = 0, Room = 1, Space = 2, Area = 3 }

    /// <summary>Which tag parameter an entry of a profile fills.</summary>
    public enum ParamKind { PQ = 0, Default = 0, KindA, KindB, KindC, KindD, KindE, KindF, KindG, KindH }

    /// <summary>The graph-item class of an element's category: floor-like, point-like or crossing.</summary>
    public enum ElementInfo { Other = 0, oP, op, oQ }

    /// <summary>How a curve record is measured along its curve.</summary>
    public enum CurveMeasureMode { on = 0, Start, Middle, End }

    /// <summary>Variants of a trigger node.</summary>
    public enum Condition { None = 0, VariantA, VariantB, VariantC, VariantD, VariantE, VariantF, VariantG, VariantH, VariantI, VariantJ }

    /// <summary>Variants of a spawner node.</summary>
    public enum Template { None = 0, VariantA, VariantB, VariantC }

    /// <summary>Variants of an emitter node.</summary>
    public enum Config { None = 0, VariantA, VariantB, VariantC, VariantD }

    /// <summary>Whether an MEP fitting is connected to a curve.</summary>
    public enum ConnectionState { NotConnected = 0, Connected }

    /// <summary>The view plane a layer is drawn on.</summary>
    public class AnnotationBase : ModelBases.ModelBase
    {
        public virtual ShapeModels.BoundingBox ViewPlane { get; set; } = new ShapeModels.BoundingBox();
    }

    /// <summary>Where a profile entry takes its value from.</summary>
    public class SourceContext : ModelBases.ModelBase
    {
        public virtual Contracts.IdRecord Record { get; set; }
    }

    /// <summary>The result of one sorting step for a graph item.</summary>
    public class ResultValue : ModelBases.ModelBase
    {
        public virtual bool IsResolved { get; set; }
        public virtual double Value { get; set; }
    }
}
