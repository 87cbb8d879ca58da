/*
 * Reading records built on ModelBase: a profile with a list of level values, a holder of
 * timestamps, and five single-value readings that each hold one double tagged with an App.Items
 * attribute.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using ModelBases;

namespace ReadingModels;

public class ProfileRecord : ModelBase
{
    public virtual EQ Kind { get; set; } = EQ.Xs;

    public virtual Ep Mode { get; set; } = Ep.wt;

    /// <summary>
    /// Starts as an empty list rather than null, so levels can be added without creating the list
    /// first.
    /// </summary>
    public virtual List<double> Levels { get; set; } = new();
}

public class VoltageReading : ModelBase, nN, ComponentHost, IIdentified, Kp
{
    /// <summary>
    /// Tagged ItemEight, unlike the four single-value readings below, which all carry
    /// ItemTwentyOne.
    /// </summary>
    [App.Items.ItemEight]
    public virtual double DcVoltage { get; set; }
}

public class TimestampHolder : ModelBase
{
    /// <summary>
    /// Starts empty, so callers can append times without a null check.
    /// </summary>
    public virtual List<System.DateTime> Timestamps { get; set; } = new();
}

public class FirstReading : ModelBase, nO, ComponentHost, IIdentified, Kp
{
    [App.Items.ItemTwentyOne]
    public virtual double DcFirst { get; set; }
}

public class SecondReading : ModelBase, nO, ComponentHost, IIdentified, Kp
{
    [App.Items.ItemTwentyOne]
    public virtual double DcSecond { get; set; }
}

public class ThirdReading : ModelBase, nO, ComponentHost, IIdentified, Kp
{
    [App.Items.ItemTwentyOne]
    public virtual double DcThird { get; set; }
}

public class FourthReading : ModelBase, nO, ComponentHost, IIdentified, Kp
{
    [App.Items.ItemTwentyOne]
    public virtual double DcFourth { get; set; }
}
