namespace Configuration
{
    /// <summary>Base of the option records.</summary>
    public class SettingBase : ModelBase { }

    /// <summary>What a TargetOption points at.</summary>
    public class TargetDefinition : ModelBase { }
}
