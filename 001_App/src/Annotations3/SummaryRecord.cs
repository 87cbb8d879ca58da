/*
 * Holds a description and five doubles behind virtual properties that store and return their
 * backing fields unchanged, each but Description carrying one attribute; the class has no logic,
 * validation or required order of calls.
 */
namespace Annotations3 {
    using App.Settings2;
    using App.Graph2;
    using Presentation;

    public partial class SummaryRecord: App.Contracts3.EntityBase, IAnalysisBounded, IAnalysisBase, App.Contracts3.Attribute2, App.Contracts3.IRecord, Element2, App.Contracts3.IEntity, IDescribed,
        IStrength {
    private string description;

    private double speed;

    private double pressure;

    private double temperature;

    private double humidity;

    private double rainfall;

        public override string Description {
            get => description;

            set => description = value;
        }

        [GroupEntry]
    public virtual double Speed {
        get => speed;
        set => speed = value;
    }

        [SettingProfile25]
    public virtual double Pressure {
        get => pressure;
        set => pressure = value;
    }

        [SettingProfile25]
    public virtual double Temperature {
        get => temperature;
        set => temperature = value;
    }

        [SettingProfile34]
    public virtual double Humidity {
        get => humidity;
        set => humidity = value;
    }

        /// <summary>
        /// Rainfall, like the other values, takes any double, including negatives and NaN, since
        /// the setter only assigns; a subclass may override this virtual property to add checks.
        /// </summary>
        [SignedQuadAttribute]
    public virtual double Rainfall {
        get => rainfall;
        set => rainfall = value;
    }
} //Class
} //Namespace
