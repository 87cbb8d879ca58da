namespace Configuration
{
    /// <summary>Base of the option records (as part 004's own copy: 004 is referenced by no part).</summary>
    public class SettingBase : ModelBase { }

    /// <summary>What a TargetOption points at.</summary>
    public class TargetDefinition : ModelBase { }
}
