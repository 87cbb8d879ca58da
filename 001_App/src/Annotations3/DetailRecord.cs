/*
 * Stores a description, eighteen double channels and four Vector3 values as mutable state. Each
 * value sits behind a virtual property that returns and assigns its backing field with no checks,
 * conversion or notification. Every property but Description carries exactly one attribute from
 * the GroupEntry, SettingProfile or SignedQuad families. The class adds no logic of its own, so
 * any behaviour tied to those attributes or to the listed base type and contracts lies outside
 * this declaration. No call order is needed: until a setter runs, the description is null and each
 * double is 0.0.
 */
namespace Annotations3 {
    using App.Settings2;
    using App.Graph2;
    using Presentation;

    public partial class DetailRecord: App.Contracts3.EntityBase, IAnalysisWeighted, IAnalysisCore, IAnalysisBase, App.Contracts3.Attribute2, App.Contracts3.IRecord, Element2, App.Contracts3.IEntity, IDescribed,
        IStrength {
    /// <summary>
    /// Backing field for the overridden Description; the setter accepts null, so readers cannot
    /// assume the text is present.
    /// </summary>
    private string description;

    private double channel01;

    private double channel02;

    private double channel03;

    private Geometry.Vector3 source;

    private Geometry.Vector3 target;

    private Geometry.Vector3 origin9;

    private Geometry.Vector3 destination;

    private double channel04;

    private double channel05;

    private double channel06;

    private double channel07;

    private double channel08;

    private double channel09;

    private double channel10;

    private double channel11;

    private double channel12;

    private double channel13;

    private double channel14;

    private double channel15;

    private double channel16;

    private double channel17;

    private double channel18;

        /// <summary>
        /// Overrides the base member, so reads and writes made through an EntityBase reference land
        /// on this field.
        /// </summary>
        public override string Description {
            get => description;

            set => description = value;
        }

        /// <summary>
        /// Values pass through unchanged, so negatives, NaN and infinities are stored exactly as
        /// given; a subclass can override the property to add checks.
        /// </summary>
        [GroupEntry]
    public virtual double Channel01 {
        get => channel01;
        set => channel01 = value;
    }

        [GroupEntry]
    public virtual double Channel02 {
        get => channel02;
        set => channel02 = value;
    }

        [SettingProfile25]
    public virtual double Channel03 {
        get => channel03;
        set => channel03 = value;
    }

        /// <summary>
        /// Each Vector3 property carries its own attribute rather than one shared by type: Source
        /// has SignedQuadAttribute while Target has SettingProfile28.
        /// </summary>
        [SignedQuadAttribute]
    public virtual Geometry.Vector3 Source {
        get => source;
        set => source = value;
    }

        [SettingProfile28]
    public virtual Geometry.Vector3 Target {
        get => target;
        set => target = value;
    }

        [SettingProfile25]
    public virtual Geometry.Vector3 Origin9 {
        get => origin9;
        set => origin9 = value;
    }

        [SettingProfile34]
    public virtual Geometry.Vector3 Destination {
        get => destination;
        set => destination = value;
    }

        [SignedQuadAttribute]
    public virtual double Channel04 {
        get => channel04;
        set => channel04 = value;
    }

        [SignedQuadAttribute]
    public virtual double Channel05 {
        get => channel05;
        set => channel05 = value;
    }

        [SignedQuadAttribute]
    public virtual double Channel06 {
        get => channel06;
        set => channel06 = value;
    }

        [SignedQuadAttribute]
    public virtual double Channel07 {
        get => channel07;
        set => channel07 = value;
    }

        [SettingProfile28]
    public virtual double Channel08 {
        get => channel08;
        set => channel08 = value;
    }

        [SettingProfile28]
    public virtual double Channel09 {
        get => channel09;
        set => channel09 = value;
    }

        [SettingProfile28]
    public virtual double Channel10 {
        get => channel10;
        set => channel10 = value;
    }

        [SettingProfile28]
    public virtual double Channel11 {
        get => channel11;
        set => channel11 = value;
    }

        /// <summary>
        /// Channel12 to Channel18 all carry SettingProfile32; the attribute sits on each property,
        /// so regrouping one channel means editing only its own attribute line.
        /// </summary>
        [SettingProfile32]
    public virtual double Channel12 {
        get => channel12;
        set => channel12 = value;
    }

        [SettingProfile32]
    public virtual double Channel13 {
        get => channel13;
        set => channel13 = value;
    }

        [SettingProfile32]
    public virtual double Channel14 {
        get => channel14;
        set => channel14 = value;
    }

        [SettingProfile32]
    public virtual double Channel15 {
        get => channel15;
        set => channel15 = value;
    }

        [SettingProfile32]
    public virtual double Channel16 {
        get => channel16;
        set => channel16 = value;
    }

        [SettingProfile32]
    public virtual double Channel17 {
        get => channel17;
        set => channel17 = value;
    }

        [SettingProfile32]
    public virtual double Channel18 {
        get => channel18;
        set => channel18 = value;
    }
} //Class
} //Namespace
