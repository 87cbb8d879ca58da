/*
 * Report gathers descriptive text fields, a Preferences object, integer lists, labels and 29
 * numeric series, holding data only with no logic of its own.
 */
using System.Collections.Generic;
using App.Core;

namespace App.Reporting
{
  public class Report : EntityBase
  {
    /// <summary>
    /// The text fields start null; nothing here supplies defaults or checks them.
    /// </summary>
    public virtual string Title { get; set; }

    public virtual string Author { get; set; }

    public virtual string Subject { get; set; }

    public virtual string Keywords { get; set; }

    public virtual string Notes { get; set; }

    /// <summary>
    /// Settings is the only reference property created eagerly, so it is non-null on a fresh Report
    /// unless a caller assigns null.
    /// </summary>
    public virtual Preferences Settings { get; set; } = new Preferences();

    /// <summary>
    /// Each integer list starts null and must be assigned before use; nothing here keeps their
    /// lengths in step with each other.
    /// </summary>
    public virtual List<int> Indices { get; set; }

    public virtual List<int> Sizes { get; set; }

    public virtual List<int> Offsets { get; set; }

    public virtual List<int> Ranks { get; set; }

    public virtual List<int> Counts { get; set; }

    /// <summary>
    /// Labels also starts null and has no enforced link to the length of any series.
    /// </summary>
    public virtual List<string> Labels { get; set; }

    /// <summary>
    /// Series01 through Series29 are independent lists, each null until set, so reading one before
    /// assignment yields null.
    /// </summary>
    public virtual List<double> Series01 { get; set; }

    public virtual List<double> Series02 { get; set; }

    public virtual List<double> Series03 { get; set; }

    public virtual List<double> Series04 { get; set; }

    public virtual List<double> Series05 { get; set; }

    public virtual List<double> Series06 { get; set; }

    public virtual List<double> Series07 { get; set; }

    public virtual List<double> Series08 { get; set; }

    public virtual List<double> Series09 { get; set; }

    public virtual List<double> Series10 { get; set; }

    public virtual List<double> Series11 { get; set; }

    public virtual List<double> Series12 { get; set; }

    public virtual List<double> Series13 { get; set; }

    public virtual List<double> Series14 { get; set; }

    public virtual List<double> Series15 { get; set; }

    public virtual List<double> Series16 { get; set; }

    public virtual List<double> Series17 { get; set; }

    public virtual List<double> Series18 { get; set; }

    public virtual List<double> Series19 { get; set; }

    public virtual List<double> Series20 { get; set; }

    public virtual List<double> Series21 { get; set; }

    public virtual List<double> Series22 { get; set; }

    public virtual List<double> Series23 { get; set; }

    public virtual List<double> Series24 { get; set; }

    public virtual List<double> Series25 { get; set; }

    public virtual List<double> Series26 { get; set; }

    public virtual List<double> Series27 { get; set; }

    public virtual List<double> Series28 { get; set; }

    public virtual List<double> Series29 { get; set; }

    public Report()
    {
    }
  }
}
