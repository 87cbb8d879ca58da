/*
 * Holds a description, two doubles and four Vector3 values behind virtual properties that store
 * and return their backing fields unchanged. Each property but Description carries one attribute,
 * and the class adds no validation or logic of its own.
 */
namespace Annotations3 {
    using App.Settings2;
    using App.Graph2;
    using Presentation;

    public partial class ItemRecord: App.Contracts3.EntityBase, IAnalysisCore, IAnalysisBase, App.Contracts3.Attribute2, App.Contracts3.IRecord, Element2, App.Contracts3.IEntity, IDescribed,
        IStrength {
    private string description;

    private double price;

    private double cost;

    private Geometry.Vector3 primary;

    private Geometry.Vector3 secondary;

    private Geometry.Vector3 tertiary;

    private Geometry.Vector3 quaternary;

        public override string Description {
            get => description;

            set => description = value;
        }

        [GroupEntry]
    public virtual double Price {
        get => price;
        set => price = value;
    }

        /// <summary>
        /// Price and Cost are independent fields: nothing here ties one to the other, so a Cost
        /// above Price, or either below zero, is stored as given.
        /// </summary>
        [SettingProfile25]
    public virtual double Cost {
        get => cost;
        set => cost = value;
    }

        [SignedQuadAttribute]
    public virtual Geometry.Vector3 Primary {
        get => primary;
        set => primary = value;
    }

        [SettingProfile25]
    public virtual Geometry.Vector3 Secondary {
        get => secondary;
        set => secondary = value;
    }

        [SettingProfile34]
    public virtual Geometry.Vector3 Tertiary {
        get => tertiary;
        set => tertiary = value;
    }

        [SettingProfile28]
    public virtual Geometry.Vector3 Quaternary {
        get => quaternary;
        set => quaternary = value;
    }
} //Class
} //Namespace
