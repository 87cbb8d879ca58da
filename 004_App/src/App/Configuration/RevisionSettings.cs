/*
 * Stores one mutable revision number over ModelBase that starts at -1 until set.
 */
namespace App.Configuration;

using System.ComponentModel.DataAnnotations;
using ModelBases;

public class RevisionSettings : ModelBase
{
    public virtual long Revision
    {
        get => revision;
        set => revision = value;
    }

    private long revision = -1L;

}
