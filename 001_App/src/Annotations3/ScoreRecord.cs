/*
 * Holds a description and seven doubles behind virtual properties that store and return their
 * backing fields unchanged, each but Description tagged with one attribute. Every double starts at
 * 0.0 and the description at null until assigned.
 */
namespace Annotations3 {
    using App.Settings2;
    using App.Graph2;
    using Presentation;

    public partial class ScoreRecord: App.Contracts3.EntityBase, IAnalysisBounded, IAnalysisBase, App.Contracts3.Attribute2, App.Contracts3.IRecord, Element2, App.Contracts3.IEntity, IDescribed,
        IStrength {
    private string description;

    private double weight;

    private double height;

    private double depth;

    private double width;

    private double volume;

    private double density;

    private double mass;

        public override string Description {
            get => description;

            set => description = value;
        }

        [GroupEntry]
    public virtual double Weight {
        get => weight;
        set => weight = value;
    }

        [SettingProfile25]
    public virtual double Height {
        get => height;
        set => height = value;
    }

        [SettingProfile25]
    public virtual double Depth {
        get => depth;
        set => depth = value;
    }

        [SettingProfile34]
    public virtual double Width {
        get => width;
        set => width = value;
    }

        /// <summary>
        /// Volume, Density and Mass are separate stored fields, not derived from each other or from
        /// Height, Depth and Width. Setting Mass to 10 leaves Volume and Density as they were, so
        /// callers must keep them consistent themselves.
        /// </summary>
        [SignedQuadAttribute]
    public virtual double Volume {
        get => volume;
        set => volume = value;
    }

        [SettingProfile32]
    public virtual double Density {
        get => density;
        set => density = value;
    }

        [SettingProfile32]
    public virtual double Mass {
        get => mass;
        set => mass = value;
    }
} //Class
} //Namespace
