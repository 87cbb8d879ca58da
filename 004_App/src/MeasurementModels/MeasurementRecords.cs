/*
 * Plain data records built on ModelBase, with auto-properties and defaults but no logic of their
 * own. Most of them hold three or four double values. Several also own a SampleContainer, which
 * holds SampleEntry items and a separate list of doubles. BranchNode groups such containers one
 * level down. Every property is virtual, so a derived type can override any of them.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using ModelBases;

namespace MeasurementModels;

public class MeasurementTriple : ModelBase
{
    public virtual double FirstValue { get; set; }

    public virtual double SecondValue { get; set; }

    public virtual double ThirdValue { get; set; }
}

public class MeasurementGroup : ModelBase, KP, ComponentHost, IIdentified
{
    public virtual double FirstValue { get; set; }

    public virtual double SecondValue { get; set; }

    /// <summary>
    /// Each instance starts with its own empty container, so Samples is non-null until a caller
    /// assigns null; the Samples properties of the later records follow the same pattern.
    /// </summary>
    public virtual SampleContainer Samples { get; set; } = new();

    public virtual double FourthValue { get; set; }
}

public class QuadValueRecord : ModelBase
{
    public virtual double FirstValue { get; set; }

    public virtual double SecondValue { get; set; }

    public virtual double ThirdValue { get; set; }

    public virtual double FourthValue { get; set; }
}

public class FlagRecord : ModelBase
{
    /// <summary>
    /// Defaults to Em.wA and Status to EP.wR, so a new record has a definite Category and Status
    /// before anything assigns them.
    /// </summary>
    public virtual Em Category { get; set; } = Em.wA;

    public virtual EP Status { get; set; } = EP.wR;

    public virtual bool IsActive { get; set; } = false;

    public virtual bool IsLocked { get; set; } = false;

    /// <summary>
    /// Weight has no initializer and starts at 0.0.
    /// </summary>
    public virtual double Weight { get; set; }
}

public class ValueTriplet : ModelBase, KP, ComponentHost, IIdentified
{
    public virtual double FirstValue { get; set; }

    public virtual double SecondValue { get; set; }

    public virtual double ThirdValue { get; set; }

    public virtual SampleContainer Samples { get; set; } = new();
}

public class ValueQuad : ModelBase, KP, ComponentHost, IIdentified
{
    public virtual double FirstValue { get; set; }

    public virtual SampleContainer Samples { get; set; } = new();

    public virtual double SecondValue { get; set; }

    public virtual double ThirdValue { get; set; }
}

public class CoupledRecord : ModelBase, KP, ComponentHost, IIdentified
{
    public virtual double FirstValue { get; set; }

    public virtual double SecondValue { get; set; }

    public virtual SampleContainer Samples { get; set; } = new();

    public virtual double ThirdValue { get; set; }
}

public class PairedRecord : ModelBase, KP, ComponentHost, IIdentified
{
    public virtual double FirstValue { get; set; }

    public virtual SampleContainer Samples { get; set; } = new();

    public virtual double SecondValue { get; set; }
}

public class StateRecord : ModelBase
{
    public virtual double FirstValue { get; set; }

    public virtual double ThirdValue { get; set; }

    public virtual double SecondValue { get; set; }

    public virtual double FourthValue { get; set; }

    /// <summary>
    /// A new record reads as ready but neither faulted nor closed: IsReady starts true while
    /// IsFaulted and IsClosed fall back to false, and nothing here stops all three flags from being
    /// true at once.
    /// </summary>
    public virtual bool IsReady { get; set; } = true;

    public virtual bool IsFaulted { get; set; }

    public virtual bool IsClosed { get; set; }
}

public class PairedSample : ModelBase, KP, ComponentHost, IIdentified
{
    public virtual double FirstValue { get; set; }

    public virtual double SecondValue { get; set; }

    public virtual SampleContainer Samples { get; set; } = new();
}

public class SampleContainer : ModelBase, x3d03648e77019a9a.Ko, ComponentHost, IIdentified
{
    public virtual EO Kind { get; set; } = EO.wi;

    /// <summary>
    /// Entries and Values are independent lists; nothing keeps their lengths or positions in step,
    /// so Entries[i] need not match Values[i].
    /// </summary>
    public virtual List<SampleEntry> Entries { get; set; } = new();

    public virtual List<double> Values { get; set; } = new();
}

public class BranchNode : ModelBase, x3d03648e77019a9a.Ko, ComponentHost, IIdentified
{
    /// <summary>
    /// IsLeaf starts false and is not tied to Children, so a fresh node with an empty Children list
    /// still reports false.
    /// </summary>
    public virtual bool IsLeaf { get; set; } = false;

    public virtual double Weight { get; set; }

    /// <summary>
    /// Holds SampleContainer objects directly, and a container holds no BranchNode, so this nesting
    /// goes only one level deep.
    /// </summary>
    public virtual List<SampleContainer> Children { get; set; } = new();
}

public class TripleMeasure : ModelBase
{
    public virtual double FirstValue { get; set; }

    public virtual double SecondValue { get; set; }

    public virtual double ThirdValue { get; set; }
}
