namespace App.Configuration
{
    /// <summary>Base of the core settings.</summary>
    public class CoreSettingsBase : ModelBase { }

    /// <summary>An item the core settings block.</summary>
    public class BlockedItem : ModelBase, IIdentified { }

    /// <summary>A key the core settings hide.</summary>
    public class HiddenKey : ModelBase, IIdentified { }

    /// <summary>An item of the secondary collection of a bundle.</summary>
    public class SecondaryItem : ModelBase, IIdentified { }
}
