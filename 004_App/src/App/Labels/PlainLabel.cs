namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using x54890d86a5d5e708;
using x6a2cd1f8a574f009;

/// <summary>
/// Carries no members of its own beyond the base and its interface.
/// </summary>
public class PlainLabel : SettingBase, IIdentified
{
}
