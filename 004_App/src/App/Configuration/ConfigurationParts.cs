namespace App.Configuration
{
    /// <summary>Base of the core settings.</summary>
    public class Gw : ModelBase { }

    /// <summary>An item the core settings block.</summary>
    public class gD : ModelBase, IIdentified { }

    /// <summary>A key the core settings hide.</summary>
    public class gd : ModelBase, IIdentified { }

    /// <summary>An item of the secondary collection of a bundle.</summary>
    public class SecondaryItem : ModelBase, IIdentified { }
}
