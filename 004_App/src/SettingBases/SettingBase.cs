namespace SettingBases
{
    /// <summary>Base of the label options.</summary>
    public class SettingBase : ModelBase { }

    /// <summary>A value held inside another option.</summary>
    public class SettingValue : SettingBase, IIdentified { }
}
