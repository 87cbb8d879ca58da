/*
 * Declares a ModelBase subclass implementing IDescribed and IIdentified with no members of its
 * own.
 */
namespace App.Configuration;

using ModelBases;

public class DefaultOptions : ModelBase, IDescribed, IIdentified
{
}
