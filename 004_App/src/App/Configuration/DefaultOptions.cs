namespace App.Configuration;

using x6a2cd1f8a574f009;

/// <summary>
/// Has no members of its own; everything comes from its base and interfaces.
/// </summary>
public class DefaultOptions : ModelBase, IDescribed, IIdentified
{
}
