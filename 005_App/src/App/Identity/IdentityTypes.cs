/*
 * An identity kind enum, plus a record contract that pairs two GUIDs with an nE owner, a numeric
 * weight and a curve location.
 */
using System;

namespace App.Identity
{
    /// <summary>
    /// Three members, 0 to 2, with Value0 as the default.
    /// </summary>
    public enum IdentityKind
    {
        Value0,
        Value1,
        Value2
    }

    public interface IIdentityRecord : Core.IProperties, Core.IDescribable
    {
        System.Guid PrimaryId
        {
            get;
            set;
        }
        System.Guid SecondaryId
        {
            get;
            set;
        }
        nE Owner
        {
            get;
            set;
        }
        double Weight
        {
            get;
            set;
        }
        global::Geometry.Curve2 Location
        {
            get;
            set;
        }
    }
}
