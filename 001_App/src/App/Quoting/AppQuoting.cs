/*
 * Declares quoting-side analysis contracts: IAnalysisMetrics pairs a settable Baseline with
 * nineteen read-only doubles, Metric0 to Metric18, IAnalysisRecord adds a read-only Result, and
 * IAnalysisSettings adds settable Mode and Level on top, next to three record enums. Since the
 * metrics have getters only, callers cannot set them through these interfaces.
 */
using App.Settings2;

namespace App.Quoting
{
    public enum RecordKind
    {
        Record0,

        Record1,

        Record2,

        Record3
    }

    public enum RecordStatus
    {
        Status0,

        Status1,

        Status2,

        Status3
    }

    public enum RecordPriority
    {
        Priority0,

        Priority1,

        Priority2,

        Priority3,

        Priority4
    }

    public interface IAnalysisRecord : IAnalysisMetrics, App.Contracts3.IEntity, App.Contracts3.IRecord, Presentation.IDescribed
    {
        App.Curves.INodeInfo Result
        {
            get;
        }
    }

    /// <summary>
    /// Baseline links a metrics record to an analysis from Annotations3; the interface does not say
    /// how the metrics relate to it.
    /// </summary>
    public interface IAnalysisMetrics : App.Contracts3.IEntity, App.Contracts3.IRecord, Presentation.IDescribed
    {
        Annotations3.IAnalysisBase Baseline
        {
            get;
            set;
        }

        /// <summary>
        /// The attributes group the metrics: RangeEntry marks Metric0, Metric17 and Metric18;
        /// SettingProfile05 marks Metric1, Metric2 and Metric11 to Metric16; SettingProfile26 marks
        /// Metric4 and Metric5; SettingProfile27 marks Metric7 to Metric10.
        /// </summary>
        [RangeEntry]
        double Metric0
        {
            get;
        }

        [SettingProfile05]
        double Metric1
        {
            get;
        }

        [SettingProfile05]
        double Metric2
        {
            get;
        }

        [QuadrantAttribute]
        double Metric3
        {
            get;
        }

        [SettingProfile26]
        double Metric4
        {
            get;
        }

        [SettingProfile26]
        double Metric5
        {
            get;
        }

        [SixAttribute]
        double Metric6
        {
            get;
        }

        [SettingProfile27]
        double Metric7
        {
            get;
        }

        [SettingProfile27]
        double Metric8
        {
            get;
        }

        [SettingProfile27]
        double Metric9
        {
            get;
        }

        [SettingProfile27]
        double Metric10
        {
            get;
        }

        [SettingProfile05]
        double Metric11
        {
            get;
        }

        [SettingProfile05]
        double Metric12
        {
            get;
        }

        [SettingProfile05]
        double Metric13
        {
            get;
        }

        [SettingProfile05]
        double Metric14
        {
            get;
        }

        [SettingProfile05]
        double Metric15
        {
            get;
        }

        [SettingProfile05]
        double Metric16
        {
            get;
        }

        [RangeEntry]
        double Metric17
        {
            get;
        }

        [RangeEntry]
        double Metric18
        {
            get;
        }
    }

    /// <summary>
    /// Mode takes RecordKind values and Level takes RecordPriority values.
    /// </summary>
    public interface IAnalysisSettings : IAnalysisRecord, IAnalysisMetrics, App.Contracts3.IEntity, App.Contracts3.IRecord, Presentation.IDescribed
    {
        RecordKind Mode
        {
            get;
            set;
        }

        RecordPriority Level
        {
            get;
            set;
        }
    }
}
