/*
 * Declares a family of DescriptorBase subclasses, each of which fixes a display text and a few
 * integer settings as per-instance constants. Every class overrides Text with a string taken from
 * a Messages method, and some also override Rank, Order, Shift, Slot or Span with literal values.
 * Any member a class leaves alone falls back to whatever DescriptorBase returns. Most classes
 * carry AttributeUsage restricted to properties, which makes them attributes that are placed on
 * properties and constructed when reflection reads them back. The getters only read readonly
 * fields, so nothing in these classes changes after construction.
 */
using System;

namespace Geometry.Metadata
{
    /// <summary>
    /// AttributeUsage given only a target keeps AllowMultiple at its default of false, so putting
    /// ValueSet01 on the same property twice is a compile error. The attribute itself only compiles
    /// because DescriptorBase derives from System.Attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet01 : DescriptorBase
    {
        /// <summary>
        /// Each override returns a readonly field set by its initializer, so the value is fixed
        /// once the instance exists. ValueSet01 uses Rank 1, Order 1 and Shift -2.
        /// </summary>
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = 1;
        public override int Shift
        {
            get
            {
                return shift;
            }
        }
        /// <summary>
        /// Most Shift overrides use -2: ValueSet01, 02, 13, 14, 15, 24, 28, 30 and 32. ValueSet03
        /// alone uses -1.
        /// </summary>
        private readonly int shift = -2;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// Field initializers run on every new instance, before the base constructor body.
        /// Messages.aed() is therefore called once per attribute object, and that result is what
        /// Text returns for the object's lifetime.
        /// </summary>
        private readonly string text = Messages.aed();
    }

    /// <summary>
    /// ValueSet02 matches ValueSet01 in Rank (1) and Shift (-2) but does not override Order, so
    /// Order comes from DescriptorBase; its text comes from Messages.aXD().
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet02 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Shift
        {
            get
            {
                return shift;
            }
        }
        private readonly int shift = -2;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXD();
    }

    /// <summary>
    /// ValueSet03 overrides only Shift and Text, so Rank and Order are DescriptorBase's own values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet03 : DescriptorBase
    {
        public override int Shift
        {
            get
            {
                return shift;
            }

        }
        /// <summary>
        /// -1 here versus -2 everywhere else Shift is overridden.
        /// </summary>
        private readonly int shift = -1;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXd();
    }
    /// <summary>
    /// ValueSet04 is one of two classes that override Slot, the other being ValueSet06; here Slot 1
    /// is paired with Order -2.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet04 : DescriptorBase
    {
        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = -2;
        public override int Slot
        {
            get
            {
                return slot;
            }
        }
        private readonly int slot = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXE();
    }
    /// <summary>
    /// ValueSet05 sets only Order 1 besides Text, leaving Rank and Shift to DescriptorBase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet05 : DescriptorBase
    {
        public override int Order
        {
            get
            {
                return order;
            }
        }

        private readonly int order = 1;
        public override string Text
        {
            get
            {
                return text;
            }


        }
        private readonly string text = Messages.aai();
    }
    /// <summary>
    /// ValueSet06 sets Slot 1 without touching Order, unlike ValueSet04, which pairs the same Slot
    /// with Order -2.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet06 : DescriptorBase
    {
        public override int Slot
        {
            get
            {
                return slot;
            }

        }
        private readonly int slot = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXe();
    }
    /// <summary>
    /// ValueSet07 has the same shape as ValueSet16 through ValueSet23 (Rank 1 plus Text), but
    /// unlike them it declares its own property-only AttributeUsage.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet07 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }

        }
        private readonly int rank = 1;

        public override string Text
        {
            get
            {
                return text;
            }

        }
        private readonly string text = Messages.aaL();
    }

    /// <summary>
    /// ValueSet08 overrides nothing but Text, so every integer member it exposes is
    /// DescriptorBase's value. ValueSet11, 25, 29 and 31 have the same shape.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet08 : DescriptorBase
    {
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXF();
    }
    /// <summary>
    /// ValueSet09 pairs Rank 1 with Order -2, the same Order that ValueSet04 uses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet09 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = -2;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXf();
    }
    /// <summary>
    /// ValueSet10 pairs Rank 1 with Order -1.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet10 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = -1;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXG();
    }

    /// <summary>
    /// Text-only, like ValueSet08, with the string from Messages.aXg().
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet11 : DescriptorBase
    {
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXg();
    }

    /// <summary>
    /// Order -3 is the lowest Order in this file. Overridden Order values run from -3 here up to 4
    /// in ValueSet26.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet12 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = -3;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXH();
    }
    /// <summary>
    /// ValueSet13 and ValueSet14 share Rank 1, Order 2 and Shift -2 and differ only in the Messages
    /// method behind Text (aXh versus aXI).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet13 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = 2;
        public override int Shift
        {
            get
            {
                return shift;
            }
        }
        private readonly int shift = -2;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXh();
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet14 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;

        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = 2;
        public override int Shift
        {
            get
            {
                return shift;
            }
        }
        private readonly int shift = -2;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXI();
    }

    /// <summary>
    /// ValueSet15 repeats ValueSet01's numbers (Rank 1, Order 1, Shift -2), so the two differ only
    /// in their text source, aXi() versus aed().
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet15 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = 1;
        public override int Shift
        {
            get
            {
                return shift;
            }
        }
        private readonly int shift = -2;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXi();
    }

    /// <summary>
    /// ValueSet16 through ValueSet23 declare no AttributeUsage. Because AttributeUsage is
    /// inherited, where they may be placed and whether duplicates are allowed follow the nearest
    /// declaration up DescriptorBase's chain, or the all-targets default if none exists.
    /// </summary>
    public class ValueSet16 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        /// <summary>
        /// Each of ValueSet16 through ValueSet23 sets only Rank 1 beside Text, so they differ from
        /// one another only by type and by the Messages method each one calls.
        /// </summary>
        private readonly int rank = 1;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXJ();
    }

    public class ValueSet17 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// Messages.aXj() is evaluated in each new instance's field initializer, as with every Text
        /// field here.
        /// </summary>
        private readonly string text = Messages.aXj();
    }

    public class ValueSet18 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }

        private readonly int rank = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// Same Rank-plus-Text shape; the string comes from Messages.aXK().
        /// </summary>
        private readonly string text = Messages.aXK();
    }

    public class ValueSet19 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXk();
    }

    public class ValueSet20 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// Rank 1 again, with the text from Messages.aXL().
        /// </summary>
        private readonly string text = Messages.aXL();
    }
    public class ValueSet21 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXl();
    }
    public class ValueSet22 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// Same pattern as ValueSet16, with Messages.aXM() supplying Text.
        /// </summary>
        private readonly string text = Messages.aXM();
    }
    public class ValueSet23 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override string Text
        {
            get
            {
                return text;
            }


        }
        private readonly string text = Messages.aXm();
    }

    /// <summary>
    /// ValueSet24, ValueSet28 and ValueSet32 use identical values: Rank 1, Order -1, Shift -2 and
    /// Text from Messages.aXN(). Code that reads only these members cannot tell the three apart;
    /// only their types differ.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet24 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }

        }
        private readonly int order = -1;

        public override int Shift
        {
            get
            {
                return shift;
            }

        }
        private readonly int shift = -2;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// Shares Messages.aXN() with ValueSet28 and ValueSet32.
        /// </summary>
        private readonly string text = Messages.aXN();
    }
    /// <summary>
    /// ValueSet25 and ValueSet31 both take their text from Messages.CD() and override nothing else,
    /// so they expose the same values whenever CD() yields the same string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet25 : DescriptorBase
    {
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.CD();
    }
    /// <summary>
    /// Order 4 is the highest Order in this file; ValueSet27 follows with 3.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet26 : DescriptorBase
    {

        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = 4;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXn();
    }
    /// <summary>
    /// ValueSet27 overrides only Order (3) and Text, leaving Rank and Shift to DescriptorBase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet27 : DescriptorBase
    {

        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = 3;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXO();
    }
    /// <summary>
    /// Same Rank 1, Order -1 and Shift -2 as ValueSet24 and ValueSet32.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet28 : DescriptorBase
    {
        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }

        }
        private readonly int order = -1;

        public override int Shift
        {
            get
            {
                return shift;
            }

        }
        private readonly int shift = -2;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXN();
    }
    /// <summary>
    /// Text-only like ValueSet08; its string comes from Messages.aXo().
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet29 : DescriptorBase
    {

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXo();
    }
    /// <summary>
    /// ValueSet30 has the Order 2 and Shift -2 of ValueSet13 and ValueSet14 but does not override
    /// Rank, so Rank comes from DescriptorBase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet30 : DescriptorBase
    {

        public override int Order
        {
            get
            {
                return order;
            }
        }
        private readonly int order = 2;
        public override int Shift
        {
            get
            {
                return shift;
            }
        }
        private readonly int shift = -2;
        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.nA();
    }
    /// <summary>
    /// Text-only, using the same Messages.CD() source as ValueSet25.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet31 : DescriptorBase
    {

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.CD();
    }
    /// <summary>
    /// Third class with ValueSet24's exact numbers and text source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet32 : DescriptorBase
    {

        public override int Rank
        {
            get
            {
                return rank;
            }
        }
        private readonly int rank = 1;
        public override int Order
        {
            get
            {
                return order;
            }

        }
        private readonly int order = -1;

        public override int Shift
        {
            get
            {
                return shift;
            }

        }
        private readonly int shift = -2;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        private readonly string text = Messages.aXN();
    }


    /// <summary>
    /// ValueSet33 and ValueSet34 are the only classes that override Span, with opposite values of 1
    /// and -1. Their compact getters behave just like the expanded ones above.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet33 : DescriptorBase
    {
        public override int Span
        {
            get { return span; }

        }
        /// <summary>
        /// Positive 1 here, mirrored by -1 in ValueSet34.
        /// </summary>
        private readonly int span = 1;

        public override string Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// Like every Text here, this is computed per instance in the field initializer, from
        /// Messages.anV().
        /// </summary>
        private readonly string text = Messages.anV();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ValueSet34 : DescriptorBase
    {
        public override int Span
        {
            get { return span; }

        }
        /// <summary>
        /// The negative counterpart of ValueSet33's Span of 1; no other member is overridden
        /// besides Text.
        /// </summary>
        private readonly int span = -1;

        public override string Text
        {
            get
            {
                return text;
            }

        }
        /// <summary>
        /// Text comes from Messages.aXP(), which no other class in this file uses.
        /// </summary>
        private readonly string text = Messages.aXP();
    }
}
