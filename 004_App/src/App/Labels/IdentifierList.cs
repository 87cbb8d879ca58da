/*
 * Holds a mutable list of long identifiers that starts empty. Duplicates are kept, and the setter
 * can replace the whole list.
 */
namespace App.Labels;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SettingBases;
using ModelBases;

public class IdentifierList : SettingBase, IIdentified
{
    public virtual List<long> Identifiers
    {
        get => identifiers;
        set => identifiers = value;
    }

    private List<long> identifiers = new List<long>( );

}
