/*
 * Declares settable analysis contracts layered by inheritance: IAnalysisBase carries Threshold,
 * IAnalysisBounded and IAnalysisCore each extend it with bounds or Vector3 links, and
 * IAnalysisWeighted extends IAnalysisCore with Weight, next to four plain enums. The repeated base
 * lists on the derived interfaces add no members, since every one of those bases already arrives
 * through IAnalysisBase.
 */
using App.Settings2;

namespace Annotations3
{
    public interface IAnalysisBase : App.Contracts3.Attribute2, App.Contracts3.IRecord, App.Graph2.Element2, App.Contracts3.IEntity, Presentation.IDescribed, App.Graph2.IStrength
    {
        [SettingProfile25]
        double Threshold
        {
            get; set;
        }
    }

    /// <summary>
    /// LowerBound, UpperBound and MidBound are independent settable values, so the interface alone
    /// does not keep lower ≤ mid ≤ upper.
    /// </summary>
    public interface IAnalysisBounded : IAnalysisBase, App.Contracts3.Attribute2, App.Contracts3.IRecord, App.Graph2.Element2, App.Contracts3.IEntity, Presentation.IDescribed, App.Graph2.IStrength
    {
        [SignedQuadAttribute]
        double LowerBound
        {
            get; set;
        }

        [SettingProfile34]
        double UpperBound
        {
            get; set;
        }

        [SettingProfile25]
        double MidBound
        {
            get; set;
        }
    }

    public interface IAnalysisCore : IAnalysisBase, App.Contracts3.Attribute2, App.Contracts3.IRecord, App.Graph2.Element2, App.Contracts3.IEntity, Presentation.IDescribed, App.Graph2.IStrength
    {
        [SignedQuadAttribute]
        Geometry.Vector3 PrimaryLink
        {
            get; set;
        }

        [SettingProfile25]
        Geometry.Vector3 SecondaryLink
        {
            get; set;
        }

        [SettingProfile28]
        Geometry.Vector3 QuaternaryLink
        {
            get; set;
        }

        [SettingProfile34]
        Geometry.Vector3 TertiaryLink
        {
            get; set;
        }
    }

    /// <summary>
    /// An implementer of IAnalysisWeighted supplies Threshold, the four links and Weight together.
    /// </summary>
    public interface IAnalysisWeighted : IAnalysisCore, IAnalysisBase, App.Contracts3.Attribute2, App.Contracts3.IRecord, App.Graph2.Element2, App.Contracts3.IEntity, Presentation.IDescribed, App.Graph2.IStrength
    {
        [GroupEntry]
        double Weight
        {
            get; set;
        }
    }

    /// <summary>
    /// CoreKind, CoreFlag, CoreRole and CoreMode number their members by position, so CoreRole runs
    /// Role0 = 0 to Role8 = 8, and inserting a member shifts every later value.
    /// </summary>
    public enum CoreKind
    {
        Kind0,

        Kind1,

        Kind2
    }

    public enum CoreFlag
    {
        Flag0,

        Flag1
    }

    public enum CoreRole
    {
        Role0,

        Role1,

        Role2,

        Role3,

        Role4,

        Role5,

        Role6,

        Role7,

        Role8
    }

    public enum CoreMode
    {
        Mode0,

        Mode1,

        Mode2
    }
}
