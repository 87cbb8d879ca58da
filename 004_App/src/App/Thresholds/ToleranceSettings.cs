/*
 * Composes BufferLimits, ExportOptions and SchemaDefinition, each created fresh per instance so
 * nested settings are not shared by default. It also holds two double values, Epsilon and
 * Precision, that both start at 1E-06.
 */
namespace App.Thresholds;

using System.ComponentModel.DataAnnotations;
using App.Items;
using ModelBases;

public class ToleranceSettings : ModelBase
{
    public virtual BufferLimits Bounds
    {
        get => bounds;
        set => bounds = value;
    }

    private BufferLimits bounds = new BufferLimits( );

    public virtual ExportOptions Options
    {
        get => options;
        set => options = value;
    }

    private ExportOptions options = new ExportOptions( );

    public virtual SchemaDefinition Schema
    {
        get => schema;
        set => schema = value;
    }

    private SchemaDefinition schema = new SchemaDefinition( );

    [SingleOrder]
    public virtual double Epsilon
    {
        get => epsilon;
        set => epsilon = value;
    }

    /// <summary>
    /// Epsilon and Precision are separate fields, so changing one leaves the other at its 1E-06
    /// default.
    /// </summary>
    private double epsilon = 1E-06;

    [ItemEight]
    public virtual double Precision
    {
        get => precision;
        set => precision = value;
    }

    private double precision = 1E-06;

}
