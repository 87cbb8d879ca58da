namespace x54890d86a5d5e708
{
    /// <summary>Base of the label options.</summary>
    public class SettingBase : ModelBase { }

    /// <summary>A value held inside another option.</summary>
    public class SettingValue : SettingBase, IIdentified { }
}
