/*
 * Tags a plain double with a descriptor type and defines the descriptors that can serve as that
 * tag, each carrying fixed integer settings and a text. Measure<TDescriptor> stores one number and
 * can be made from any double by an explicit cast. Its type parameter names the descriptor, and
 * the new() constraint requires that descriptor to have a public parameterless constructor.
 * DescriptorBase gives seven integer properties that all read 0 and leaves Text abstract. Each
 * descriptor overrides only the properties whose value differs, backing each override with its own
 * readonly field, and reads its text from Messages when an instance is built.
 */
using System;
using System.Diagnostics;
using Geometry.Metadata;
using AttributeBases;
using ModelBases;

namespace Measurements2
{
    /// <summary>
    /// Holds one double for the descriptor named by TDescriptor. The descriptor acts only as a
    /// type-level tag here: no descriptor instance is stored or created in this class.
    /// </summary>
    public class Measure<TDescriptor> : MeasureBase, IIdentified
        where TDescriptor : DescriptorBase, new()
    {
        /// <summary>
        /// Backing store for Value. It starts at 0.0 until a value is assigned, and it is hidden
        /// from debugger views so that only the Value property shows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double value;

        /// <summary>
        /// Virtual, so a subclass may check or convert on get or set. The base accessors pass the
        /// number through unchanged, with no range check, so NaN, infinities and negatives are kept
        /// as given.
        /// </summary>
        public virtual double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Explicit casting any number to this type.
        /// </summary>
        public static explicit operator Measure<TDescriptor>(double number)
        {
            // The object initializer runs the Value setter on a new Measure<TDescriptor>, so
            // (Measure<AlphaDescriptor>)2.5 yields a fresh object whose Value is 2.5. The result
            // is always this exact type, never a subclass, so a subclass override of Value does
            // not take part in the cast.
            return new Measure<TDescriptor> { Value = number };
        }
    }
}

namespace Geometry.Metadata
{
    /// <summary>
    /// Keeps the defaults except Rank, which reads 1. Order, Shift, Depth, Span, Step and Slot
    /// still read 0 from DescriptorBase.
    /// </summary>
    public class AlphaDescriptor : DescriptorBase
    {
        /// <summary>
        /// The base class's rank field is private, so this is a separate field of the same name. It
        /// only takes effect because the Rank override below returns it; a field of this kind with
        /// no override would leave the property at 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        /// <summary>
        /// Instance field initializer, so Messages.awq() runs once for each AlphaDescriptor
        /// created, and the result is fixed for the life of that object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awq();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Same settings as AlphaDescriptor (Rank 1, all else 0), so Text is the only value that sets
    /// the two apart.
    /// </summary>
    public class BetaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awR();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    #region 継承
    /// <summary>
    /// Root of every descriptor here. It fixes the set of integer settings and their default of 0,
    /// and makes each subclass supply Text. A subclass changes a setting by declaring its own field
    /// and overriding the matching virtual property; both steps are needed.
    /// </summary>
    public abstract class DescriptorBase : Id, IAttributed, IIdentified
    {
        /// <summary>
        /// The default fields are all 0 and readonly, so on the base class each property below
        /// always returns 0. They exist only so the virtual getters have something to return.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int depth = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int span = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int step = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int slot = 0;

        /// <summary>
        /// Order values in this file range from -3 (OmicronDescriptor, RhoDescriptor) to 2
        /// (LambdaDescriptor, TauDescriptor and others), with 0 when not overridden.
        /// </summary>
        public virtual int Order
        {
            get { return this.order; }
        }

        /// <summary>
        /// Rank is 1 for most overriding descriptors, and -1 only for PiDescriptor and
        /// RhoDescriptor.
        /// </summary>
        public virtual int Rank
        {
            get { return this.rank; }
        }

        /// <summary>
        /// Shift values here range from -3 (PhiDescriptor, ChiDescriptor) to 3 (PiDescriptor,
        /// RhoDescriptor).
        /// </summary>
        public virtual int Shift
        {
            get { return this.shift; }
        }

        /// <summary>
        /// Depth is changed only by PiDescriptor and RhoDescriptor (2) and SigmaDescriptor (1).
        /// </summary>
        public virtual int Depth
        {
            get { return this.depth; }
        }

        /// <summary>
        /// No descriptor in this file overrides Span, so it reads 0 for every one of them.
        /// </summary>
        public virtual int Span
        {
            get { return this.span; }
        }

        /// <summary>
        /// Step is set to 1 by DeltaDescriptor, EtaDescriptor, EpsilonAltDescriptor and
        /// ZetaAltDescriptor, and reads 0 for the rest.
        /// </summary>
        public virtual int Step
        {
            get { return this.step; }
        }

        /// <summary>
        /// Like Span, Slot is never overridden here and reads 0 for every descriptor in this file.
        /// </summary>
        public virtual int Slot
        {
            get { return this.slot; }
        }

        /// <summary>
        /// Abstract, so each concrete descriptor must supply its own text. Every subclass here does
        /// so by returning a readonly field filled from a Messages call.
        /// </summary>
        public abstract string Text
        {
            get;
        }
    }

    /// <summary>
    /// The AttributeUsage mark limits this type to being applied to properties. The same mark
    /// appears on some descriptors here and not on others.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GammaDescriptor : DescriptorBase
    {
        /// <summary>
        /// Order 1 and Shift -2, with the remaining settings left at 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awr();
        public override int Order
        {
            get { return this.order; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Step 1 is the only setting it changes, which is the same change EtaDescriptor makes.
    /// </summary>
    public class DeltaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int step = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awS();
        public override int Step
        {
            get { return this.step; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Overrides nothing but Text, so all seven integer settings read 0.
    /// </summary>
    public class EpsilonDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aws();
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Order 1 like GammaDescriptor, but Shift -1 rather than -2.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ZetaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awT();
        public override int Order
        {
            get { return this.order; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Step 1, the same as DeltaDescriptor, but marked for property use only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EtaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int step = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awt();
        public override int Step
        {
            get { return this.step; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Only Text is supplied, so every integer setting stays at the base value of 0.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ThetaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aAw();
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Shift -2 with Order left at 0. This differs from GammaDescriptor only in Order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IotaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awU();
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Shift -1 with Order left at 0, the counterpart of ZetaDescriptor without its Order of 1.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KappaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awu();
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Order 2 is the only integer setting that differs from the defaults.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LambdaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awV();
        public override int Order
        {
            get { return this.order; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Order 1 is the only integer setting that differs from the defaults.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MuDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awv();
        public override int Order
        {
            get { return this.order; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Rank 1 only, the same settings as AlphaDescriptor and BetaDescriptor.
    /// </summary>
    public class NuDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awW();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Overrides only Text, like EpsilonDescriptor and ThetaDescriptor.
    /// </summary>
    public class XiDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aww();
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Pairs Rank 1 with the lowest Order in this file, -3.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OmicronDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        /// <summary>
        /// A negative Order is allowed; nothing in these types limits the range.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = -3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awX();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override int Order
        {
            get { return this.order; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Changes four settings: Rank -1, Order -2, Shift 3, Depth 2. It matches RhoDescriptor except
    /// for Order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PiDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = -2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = 3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int depth = 2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aee();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override int Order
        {
            get { return this.order; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override int Depth
        {
            get { return this.depth; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Same settings as PiDescriptor except Order, which is -3 rather than -2.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RhoDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = -3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = 3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int depth = 2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awx();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override int Order
        {
            get { return this.order; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override int Depth
        {
            get { return this.depth; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Depth 1 is its only integer change, one less than the Depth of PiDescriptor and
    /// RhoDescriptor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SigmaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int depth = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aMj();
        public override int Depth
        {
            get { return this.depth; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Rank 1, Order 2 and Shift -2, the same numbers as UpsilonDescriptor, so only Text differs
    /// between them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TauDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aOM();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override int Order
        {
            get { return this.order; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Has the same integer settings as TauDescriptor, so code that reads only the numbers cannot
    /// tell the two apart.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UpsilonDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awY();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override int Order
        {
            get { return this.order; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }



    /// <summary>
    /// Rank 1 and Shift -3, with Order at its default of 0.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PhiDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awy();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Same Rank and Shift as PhiDescriptor, plus Order 2.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ChiDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order = 2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int shift = -3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.nd();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override int Order
        {
            get { return this.order; }
        }
        public override int Shift
        {
            get { return this.shift; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Rank 1 only, like OmegaDescriptor and most of the Alt descriptors below.
    /// </summary>
    public class PsiDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awZ();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Rank 1 only, with its text from Messages.awz().
    /// </summary>
    public class OmegaDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.awz();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Rank 1 only. EtaAltDescriptor has the same Rank and the same Messages call, so both give the
    /// same values and differ only in type.
    /// </summary>
    public class AlphaAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXA();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Rank 1 only. ThetaAltDescriptor has the same Rank and the same Messages call, so the two
    /// give the same values.
    /// </summary>
    public class BetaAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXa();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Rank 1 only, with its text from Messages.aXB().
    /// </summary>
    public class GammaAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXB();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Rank 1 only, with its text from Messages.aXb().
    /// </summary>
    public class DeltaAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXb();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Step 1 only, with no Rank change, unlike the Alt descriptors before it.
    /// </summary>
    public class EpsilonAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int step = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXC();
        public override int Step
        {
            get { return this.step; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }


    /// <summary>
    /// Step 1 only, the same numbers as EpsilonAltDescriptor but with different text.
    /// </summary>
    public class ZetaAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int step = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXc();
        public override int Step
        {
            get { return this.step; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Reads Rank 1 and the text from Messages.aXA(), the same values AlphaAltDescriptor gives.
    /// </summary>
    public class EtaAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXA();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    /// <summary>
    /// Reads Rank 1 and the text from Messages.aXa(), the same values BetaAltDescriptor gives.
    /// </summary>
    public class ThetaAltDescriptor : DescriptorBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string text = Messages.aXa();
        public override int Rank
        {
            get { return this.rank; }
        }
        public override string Text
        {
            get { return this.text; }
        }
    }

    #endregion
}
