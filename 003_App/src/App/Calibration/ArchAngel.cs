/*
 * Five attribute holders, each an AttributeInfo that also implements IValued, keep plain values in
 * private fields behind virtual get/set properties. No class refers to another, and no member
 * computes anything. The only work happens in field initializers, which run when an instance is
 * created. Setters store whatever they are given without range or null checks. Because every
 * property is virtual, a subclass can change how any single value is read or written.
 */
using System;
using System.Collections.Generic;
using App.Core;
using Contouring.Model;
using Contouring.Text;

namespace App.Calibration
{
    #region ||||||||||||||||||||||||||||||||||||||| Tag Modules |||||||||||||||||||||||||||||||||||||||
    /// <summary>
    /// Holds twenty-four independent double coefficients, Coefficient01 to Coefficient24. None has
    /// an initializer, so each reads 0.0 on a new instance until set. No relation or ordering is
    /// enforced between them: assigning one never changes another, and any double, including NaN or
    /// infinity, is kept as given.
    /// </summary>
    public class RateTable : AttributeInfo, IValued
    {
        double coefficient01;
        public virtual double Coefficient01
        {
            get { return coefficient01; }
            set { coefficient01 = value; }
        }
        double coefficient02;
        public virtual double Coefficient02
        {
            get { return coefficient02; }
            set { coefficient02 = value; }
        }
        double coefficient03;
        public virtual double Coefficient03
        {
            get { return coefficient03; }
            set { coefficient03 = value; }
        }
        double coefficient04;
        public virtual double Coefficient04
        {
            get { return coefficient04; }
            set { coefficient04 = value; }
        }
        double coefficient05;
        public virtual double Coefficient05
        {
            get { return coefficient05; }
            set { coefficient05 = value; }
        }
        double coefficient06;
        public virtual double Coefficient06
        {
            get { return coefficient06; }
            set { coefficient06 = value; }
        }
        double coefficient07;
        public virtual double Coefficient07
        {
            get { return coefficient07; }
            set { coefficient07 = value; }
        }
        double coefficient08;
        public virtual double Coefficient08
        {
            get { return coefficient08; }
            set { coefficient08 = value; }
        }
        double coefficient09;
        public virtual double Coefficient09
        {
            get { return coefficient09; }
            set { coefficient09 = value; }
        }
        double coefficient10;
        public virtual double Coefficient10
        {
            get { return coefficient10; }
            set { coefficient10 = value; }
        }
        double coefficient11;
        public virtual double Coefficient11
        {
            get { return coefficient11; }
            set { coefficient11 = value; }
        }
        double coefficient12;
        public virtual double Coefficient12
        {
            get { return coefficient12; }
            set { coefficient12 = value; }
        }
        double coefficient13;
        public virtual double Coefficient13
        {
            get { return coefficient13; }
            set { coefficient13 = value; }
        }
        double coefficient14;
        public virtual double Coefficient14
        {
            get { return coefficient14; }
            set { coefficient14 = value; }
        }
        double coefficient15;
        public virtual double Coefficient15
        {
            get { return coefficient15; }
            set { coefficient15 = value; }
        }
        double coefficient16;
        public virtual double Coefficient16
        {
            get { return coefficient16; }
            set { coefficient16 = value; }
        }
        double coefficient17;
        public virtual double Coefficient17
        {
            get { return coefficient17; }
            set { coefficient17 = value; }
        }
        double coefficient18;
        public virtual double Coefficient18
        {
            get { return coefficient18; }
            set { coefficient18 = value; }
        }
        double coefficient19;
        public virtual double Coefficient19
        {
            get { return coefficient19; }
            set { coefficient19 = value; }
        }
        double coefficient20;
        public virtual double Coefficient20
        {
            get { return coefficient20; }
            set { coefficient20 = value; }
        }
        double coefficient21;
        public virtual double Coefficient21
        {
            get { return coefficient21; }
            set { coefficient21 = value; }
        }
        double coefficient22;
        public virtual double Coefficient22
        {
            get { return coefficient22; }
            set { coefficient22 = value; }
        }
        double coefficient23;
        public virtual double Coefficient23
        {
            get { return coefficient23; }
            set { coefficient23 = value; }
        }
        double coefficient24;
        public virtual double Coefficient24
        {
            get { return coefficient24; }
            set { coefficient24 = value; }
        }
    }
    /// <summary>
    /// Three boolean flags that start false, plus a caption string. The flags are independent of
    /// each other and of the caption, and none of them is consulted when the caption is read or
    /// written.
    /// </summary>
    public class LabelOptions : AttributeInfo, IValued
    {
        Boolean flag01 = false;
        public virtual Boolean Flag01
        {
            get { return flag01; }
            set { flag01 = value; }
        }
        Boolean flag02 = false;
        public virtual Boolean Flag02
        {
            get { return flag02; }
            set { flag02 = value; }
        }
        /// <summary>
        /// StringTable.GetString1() is called once for every new instance, and the reference it
        /// returns becomes the caption. Later changes in what that call returns do not reach
        /// instances already built. The setter accepts null.
        /// </summary>
        String caption = StringTable.GetString1();
        public virtual String Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        Boolean flag03 = false;
        public virtual Boolean Flag03
        {
            get { return flag03; }
            set { flag03 = value; }
        }
    }
    /// <summary>
    /// Unlike the other holders here, these ratios start non-zero: 0.3, 0.2 and 0.1, descending
    /// from Ratio01 to Ratio03. Nothing keeps that order once callers assign values. For example,
    /// setting Ratio03 to 0.5 leaves it above Ratio01 = 0.3 without complaint.
    /// </summary>
    public class ScaleDefaults : AttributeInfo, IValued
    {
        double ratio01 = 0.3;
        public virtual double Ratio01
        {
            get { return ratio01; }
            set { ratio01 = value; }
        }
        double ratio02 = 0.2;
        public virtual double Ratio02
        {
            get { return ratio02; }
            set { ratio02 = value; }
        }
        double ratio03 = 0.1;
        public virtual double Ratio03
        {
            get { return ratio03; }
            set { ratio03 = value; }
        }
    }
    /// <summary>
    /// Five thresholds default to 0.0 and two ModeKind values default to ModeKind.Standard. No
    /// relation between the thresholds is enforced, so Threshold01 may exceed Threshold02 or any
    /// other.
    /// </summary>
    public class ModeSettings : AttributeInfo, IValued
    {
        double threshold02;
        public virtual double Threshold02
        {
            get { return threshold02; }
            set { threshold02 = value; }
        }
        double threshold01;
        public virtual double Threshold01
        {
            get { return threshold01; }
            set { threshold01 = value; }
        }
        double threshold04;
        public virtual double Threshold04
        {
            get { return threshold04; }
            set { threshold04 = value; }
        }
        double threshold03;
        public virtual double Threshold03
        {
            get { return threshold03; }
            set { threshold03 = value; }
        }
        /// <summary>
        /// Both mode fields are set explicitly to ModeKind.Standard rather than left at the enum's
        /// zero value. A fresh instance therefore reports Standard whatever number that member has.
        /// </summary>
        ModeKind mode02 = ModeKind.Standard;
        public virtual ModeKind Mode02
        {
            get { return mode02; }
            set { mode02 = value; }
        }
        ModeKind mode01 = ModeKind.Standard;
        public virtual ModeKind Mode01
        {
            get { return mode01; }
            set { mode01 = value; }
        }
        double threshold05;
        public virtual double Threshold05
        {
            get { return threshold05; }
            set { threshold05 = value; }
        }
    }
    /// <summary>
    /// Combines an on/off switch that starts false, a title taken from StringTable.GetString1()
    /// when the instance is built, and a list of tag strings.
    /// </summary>
    public class TagSet : AttributeInfo, IValued
    {
        Boolean enabled = false;
        public virtual Boolean Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        String title = StringTable.GetString1();
        public virtual String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// Each instance starts with its own empty list. The getter returns that same list object,
        /// so adding or removing through it changes this TagSet directly. The setter swaps the
        /// reference and accepts null, after which Tags returns null until reassigned. Duplicate
        /// and null entries are kept.
        /// </summary>
        List<String> tags = new List<String>();
        public virtual List<String> Tags
        {
            get { return tags; }
            set { tags = value; }
        }
    }
    #endregion
}
