/*
 * Holds mapping rules as a list of TypeLinks, exceptions as a list of TypeMapping, and a pair of
 * pattern and replacement strings.
 */
namespace App.Thresholds;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using App.Resources;
using Mapping;
using ModelBases;

public class SchemaDefinition : ModelBase
{
    public virtual List<TypeLinks> Rules
    {
        get => rules;
        set => rules = value;
    }

    private List<TypeLinks> rules = new List<TypeLinks>( );

    public virtual List<TypeMapping> Exceptions
    {
        get => exceptions;
        set => exceptions = value;
    }

    private List<TypeMapping> exceptions = new List<TypeMapping>( );

    public virtual string Pattern
    {
        get => pattern;
        set => pattern = value;
    }

    /// <summary>
    /// Pattern and Replacement come from two different StringResources members, BGL and BGl, whose
    /// names differ only in letter case.
    /// </summary>
    private string pattern = StringResources.BGL( );

    public virtual string Replacement
    {
        get => replacement;
        set => replacement = value;
    }

    private string replacement = StringResources.BGl( );

}
