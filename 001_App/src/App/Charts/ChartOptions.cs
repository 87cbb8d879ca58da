/*
 * Holds chart settings as a property bag derived from EntityBase: five optional text strings, a
 * Layout object, five integer lists, a string label list and twenty-nine numeric series. It has no
 * methods and no checks, so nothing keeps the lists consistent with one another, and callers must
 * test each member for null because only Layout starts with a value.
 */
namespace App.Charts
{
using App.Contracts3;
using System.Collections.Generic;

    public class ChartOptions :
        EntityBase
    {
        /// <summary>
        /// All text properties start as null rather than empty, so rendering or concatenating code
        /// has to handle a missing value.
        /// </summary>
        public virtual string TitleText { get; set; } = null;
        public virtual string SubtitleText { get; set; } = null;
        public virtual string FooterText { get; set; } = null;
        public virtual string LegendText { get; set; } = null;
        public virtual string CaptionText { get; set; } = null;
        /// <summary>
        /// Layout is the only member with a non-null default, and the initializer runs per
        /// construction, so each ChartOptions gets its own Frame2 unless the same instance is
        /// assigned to several.
        /// </summary>
        public virtual Frame2 Layout { get; set; } = new Frame2();
        /// <summary>
        /// Nothing ties the lengths of these integer lists to each other, to Labels6 or to the
        /// series.
        /// </summary>
        public virtual List<int> Ticks { get; set; } = null;
        public virtual List<int> Divisions { get; set; } = null;
        public virtual List<int> Breaks { get; set; } = null;
        public virtual List<int> Gaps { get; set; } = null;
        public virtual List<int> Offsets { get; set; } = null;
        public virtual List<string> Labels6 { get; set; } = null;
        /// <summary>
        /// Series01 through Series29 are separate properties rather than a collection, so code that
        /// walks the series must name each one, and an unset series is null, not empty.
        /// </summary>
        public virtual List<double> Series01 { get; set; } = null;
        public virtual List<double> Series02 { get; set; } = null;
        public virtual List<double> Series03 { get; set; } = null;
        public virtual List<double> Series04 { get; set; } = null;
        public virtual List<double> Series05 { get; set; } = null;
        public virtual List<double> Series06 { get; set; } = null;
        public virtual List<double> Series07 { get; set; } = null;
        public virtual List<double> Series08 { get; set; } = null;
        public virtual List<double> Series09 { get; set; } = null;
        public virtual List<double> Series10 { get; set; } = null;
        public virtual List<double> Series11 { get; set; } = null;
        public virtual List<double> Series12 { get; set; } = null;
        public virtual List<double> Series13 { get; set; } = null;
        public virtual List<double> Series14 { get; set; } = null;
        public virtual List<double> Series15 { get; set; } = null;
        public virtual List<double> Series16 { get; set; } = null;
        public virtual List<double> Series17 { get; set; } = null;
        public virtual List<double> Series18 { get; set; } = null;
        public virtual List<double> Series19 { get; set; } = null;
        public virtual List<double> Series20 { get; set; } = null;
        public virtual List<double> Series21 { get; set; } = null;
        public virtual List<double> Series22 { get; set; } = null;
        public virtual List<double> Series23 { get; set; } = null;
        public virtual List<double> Series24 { get; set; } = null;
        public virtual List<double> Series25 { get; set; } = null;
        public virtual List<double> Series26 { get; set; } = null;
        public virtual List<double> Series27 { get; set; } = null;
        public virtual List<double> Series28 { get; set; } = null;
        public virtual List<double> Series29 { get; set; } = null;
    }
}
