/*
 * Declares the element-data contracts used by the analytics code. IElementData carries an IBeam in
 * Info plus nineteen read-only double metrics, each tagged with a marker attribute. IElementBase
 * adds the IPhaseSource Owner, and IElementSettings builds on IElementBase to add a settable Mode
 * and Kind. The three enums beside them are plain numbered sets starting at 0.
 */
using App.Models;
using App.Phases;
using Comparison;
using Core;
using PropertyTags;

namespace Analytics
{
    public enum PositionCategory
    {
        Value0, Value1, Value2, Value3,
    }

    public enum SettingKind
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    public enum SettingMode
    {
        Value0, Value1, Value2, Value3,
    }

    /// <summary>
    /// Exposes an IBeam through Info alongside Metric1 to Metric19. All nineteen metrics are
    /// get-only, so an implementer decides how to derive them. Callers can only replace Info.
    /// </summary>
    public interface IElementData : IProperties, IDescribable, IComparableRecord
    {
        IBeam Info { get; set; }

        [RateStepAttributeA]
        double Metric1 { get; }

        [Exposed]
        double Metric2 { get; }

        [Exposed]
        double Metric3 { get; }

        [RateStepAttributeC]
        double Metric4 { get; }

        [RateStepAttributeD]
        double Metric5 { get; }

        [RateStepAttributeD]
        double Metric6 { get; }

        [RateStepAttributeE]
        double Metric7 { get; }

        [Duration]
        double Metric8 { get; }

        [Duration]
        double Metric9 { get; }

        [Duration]
        double Metric10 { get; }

        [Duration]
        double Metric11 { get; }

        [Exposed]
        double Metric12 { get; }

        [Exposed]
        double Metric13 { get; }

        [Exposed]
        double Metric14 { get; }

        [Exposed]
        double Metric15 { get; }

        [Exposed]
        double Metric16 { get; }

        [Exposed]
        double Metric17 { get; }

        [RateStepAttributeA]
        double Metric18 { get; }

        [RateStepAttributeA]
        double Metric19 { get; }
    }

    /// <summary>
    /// C# allows this declaration before IElementBase, so the order is harmless. Listing
    /// IElementData and the others again adds nothing beyond what IElementBase already brings in.
    /// </summary>
    public interface IElementSettings : IElementBase, IElementData, IProperties, IDescribable, IComparableRecord
    {
        SettingMode Mode { get; set; }

        SettingKind Kind { get; set; }
    }

    /// <summary>
    /// An implementer supplies the IPhaseSource through Owner and every IElementData member.
    /// </summary>
    public interface IElementBase : IElementData, IProperties, IDescribable, IComparableRecord
    {
        IPhaseSource Owner { get; }
    }
}
