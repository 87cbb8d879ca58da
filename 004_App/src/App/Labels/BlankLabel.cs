/*
 * Declares a SettingBase subclass implementing IIdentified that adds no members.
 */
namespace App.Labels;

using System.ComponentModel.DataAnnotations;
using SettingBases;
using ModelBases;

public class BlankLabel : SettingBase, IIdentified
{
}
